/*
 * Holds an item id, an equip id and a count, and resolves the ids through the Item and Equip
 * caches on each access.
 */
using UnityEngine;

/// <summary>
/// 宝箱の中身: アイテムか装備のどちらかとその個数 (idが0ならなし)
/// </summary>
public class Treasure {
	private int		_itemId;
	private int		_equipId;
	private int		_num;

	public Treasure (int itemId, int equipId, int num)
	{
		_itemId = itemId;
		_equipId = equipId;
		_num = num;
	}

	public int		itemId	{
		get { return _itemId; }
	}
	public int		equipId	{
		get { return _equipId; }
	}
	public int		num	{
		get { return _num; }
	}
	public Item		item	{
		get { return Item.ID(_itemId); }
	}
	public Equip	equip	{
		// An equipId of 0 resolves to the blank equip, whose name is Const.ITEM_BLANK_NAME.
		get { return Equip.ID(_equipId); }
	}
}
