/*
 * Mutable stat bundle that starts at zero and accumulates the stats of listed items.
 * EquipInv.createEquip copies it into an equipment instance, and compoEquip adds it on top of
 * existing values.
 */
using System;
using UnityEngine;

[System.Serializable]
public class EquipBonus {
	
	public int hp;
	public int atk;
	public int def;
	public int fire;
	public int ice;
	public int light;
	public int dark;
	public int weight;
	public int pick;
	public int infect;
	public int price;
    public int exState;
    public int exStatePow;
    public int exElement;
    public int exElementPow;


	public EquipBonus ()
	{
		this.hp = 0;
		this.atk = 0;
		this.def = 0;
        this.fire = 0;
        this.ice = 0;
        this.light = 0;
        this.dark = 0;
		this.weight = 0;
		this.pick = 0;
		this.infect = 0;
        this.price = 0;
        this.exState = 0;
        this.exStatePow = 0;
        this.exElement = 0;
        this.exElementPow = 0;
	}
	/// <summary>
	/// Each id's Item stats are added once per occurrence, so duplicate ids count twice. The ex
	/// fields are left untouched, and an empty array leaves the bundle unchanged.
	/// </summary>
	public void addItemBonus( int[] itemIds ){
        for( int i = 0; i < itemIds.Length; ++i ){
			Item item = Item.ID( itemIds[i] );
			hp += item.hp;
			atk += item.atk;
			def += item.def;
            fire += item.fire;
            ice += item.ice;
            light += item.light;
            dark += item.dark;
			weight += item.weight;
			pick += item.pick;
			infect += item.infect;
            price += item.price;
		}
	}
}
