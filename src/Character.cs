/*
 * Playable character whose hp, atk, def and infect combine its own base values with the weapon and
 * accessory slots held for it on Player.instance, keyed by _id. Experience gains run through
 * updateLevel, which walks Const.CHARA_EXP_TABLE and then calls updateStatus to refresh the base
 * stats.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Character : ICharacter {
	protected int _id;
    protected Player _player;

	public Character (int level, int exp)
	{
        _level = level;
		_exp = exp;
        // The player is captured before updateStatus runs, and updateStatus is virtual, so a
        // subclass override executes here before the subclass constructor body.
        _player = Player.instance;
        updateStatus();
	}

	virtual public int addExp(int e)
	{
		_exp += e;
		return updateLevel();
	}

	/// <summary>
	/// Raises _level while a next table entry exists and _exp reaches it, and returns how many
	/// levels were gained. For example, with a table of {0,10,30,60}, level 1 and exp 35, the level
	/// climbs to 2 (35 ≥ 30), stops because 35 &lt; 60, and the method returns 1.
	/// </summary>
	virtual public int updateLevel()
	{
		int value = 0;

		// The length check stops at the table's last level, so surplus experience never indexes
		// past the end.
		while( _level+1 < Const.CHARA_EXP_TABLE.Length && _exp >= Const.CHARA_EXP_TABLE[_level+1] ) {
			value++;
			_level++;
		}

        updateStatus();
		return value;
	}

	virtual public void updateStatus()
	{
	}

    public EquipInv getEquipInv(int type)
    {
        return _player.getCharaEquipInv (_id, type);
    }
    public void setEquipInv(EquipInv eInv)
    {
        // The slot is stored on the player first, then the item is flagged as equipped.
        _player.setCharaEquipInv(_id, eInv);
        eInv.SetEquipped();
    }
    public void setBlankEquipInv(int type)
    {
        _player.setCharaBlankEquipInv(_id, type);
    }
    public EquipInv weapon {
        get {
            return getEquipInv(Const.EQUIP_TYPE_WEAPON);
        }
    }
    public EquipInv acce {
        get {
            return getEquipInv(Const.EQUIP_TYPE_ACCE);
        }
    }

	public override int hp {
		get{
			return _hp + equipHp;
		}
	}
	/// <summary>
	/// Each equipment total adds the weapon slot to the accessory slot, and both slots are read
	/// again on every access.
	/// </summary>
	public int equipHp {
		get{
			return getEquipInv (Const.EQUIP_TYPE_WEAPON).hp
				+ getEquipInv (Const.EQUIP_TYPE_ACCE).hp;
		}
	}
	public override int atk
	{
		get{
			return _atk + equipAtk;
		}
	}
	public int equipAtk {
		get{
			return getEquipInv (Const.EQUIP_TYPE_WEAPON).atk
				+ getEquipInv (Const.EQUIP_TYPE_ACCE).atk;
		}
	}
	public override int def
	{
		get{
			return _def + equipDef;
		}
	}
	public int equipDef {
		get{
			return getEquipInv (Const.EQUIP_TYPE_WEAPON).def
				+ getEquipInv (Const.EQUIP_TYPE_ACCE).def;
		}
	}
	public int fire {
		get {
            return getEquipInv (Const.EQUIP_TYPE_WEAPON).fire
                + getEquipInv (Const.EQUIP_TYPE_ACCE).fire;
        }
	}
	public int ice {
		get {
			return getEquipInv (Const.EQUIP_TYPE_WEAPON).ice
				+ getEquipInv (Const.EQUIP_TYPE_ACCE).ice;
		}
	}
	public int light {
		get {
			return getEquipInv (Const.EQUIP_TYPE_WEAPON).light
				+ getEquipInv (Const.EQUIP_TYPE_ACCE).light;
		}
	}
	public int dark {
		get {
			return getEquipInv (Const.EQUIP_TYPE_WEAPON).dark
				+ getEquipInv (Const.EQUIP_TYPE_ACCE).dark;
		}
	}

	public int weight {
		get {
			return getEquipInv (Const.EQUIP_TYPE_WEAPON).weight
				+ getEquipInv (Const.EQUIP_TYPE_ACCE).weight;
		}
	}
	public int pick {
		get {
            return getEquipInv (Const.EQUIP_TYPE_WEAPON).pick
                + getEquipInv (Const.EQUIP_TYPE_ACCE).pick;
        }
	}
	public override int infect {
		get{
            return _infect
                + getEquipInv (Const.EQUIP_TYPE_WEAPON).infect
				+ getEquipInv (Const.EQUIP_TYPE_ACCE).infect;
		}
	}

}
