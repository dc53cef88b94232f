/*
 * Inventory entry holding an item id and a used count, with a lazily created shared blank entry.
 * Item data comes from the Item cache on each access, and type, rarity and price forward to it.
 */
using UnityEngine;
using System;

[Serializable()]
public	class ItemInv : BaseInv {
	private int			_itemId;
	private int			_used;

	private static ItemInv	_blank;

	public ItemInv(int itemId = 0, int used = 0) {
		_itemId	= itemId;
		_used	= used;
	}
	~ItemInv() {}

	public static ItemInv	getBlank() {
		if(_blank == null) // !! if not blank status, then allocate it.
		{
			_blank = new ItemInv(0, 0);
		}
		return _blank;
	}

	public override bool Equals(System.Object obj) {
		// Equality is by reference, so the constant hash code below stays consistent with it.
		return object.ReferenceEquals(this, obj);
	}
	public override int GetHashCode() {
		return 0;
	}

	public int		id		{
		get { return _itemId; }
	}
	public Item		item	{
		get { return Item.ID(_itemId); }
	}
	public int		used	{
		get { return _used; }
	}
	public int		type	{
		get { return item.type; }
	}
	public override int	rarity	{
		get { return item.rarity; }
	}
	public override int	price	{
		get { return item.price; }
	}
}
