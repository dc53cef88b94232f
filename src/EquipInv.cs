/*
 * An owned piece of equipment whose per-instance stat deltas are added to the base Equip looked up
 * by _equipId, so every stat, price and rarity getter reads the item table on each access.
 * Crafting goes through compoEquip or recompoEquip, which use CompoManager to roll a special state
 * and a special element chosen from the item's strongest stats. Both prefixes and the created flag
 * feed the displayed name, and empty slots share one blank instance from getBlank.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class EquipInv : BaseInv {
	// id
	private int _equipId;
	// 作成されている場合は1, 作成されていない場合は0
	private int _created;
	// 装着しているキャラクタID
	private int _charaId;
    // 装着されている場合true
    private bool _equipped;
	// ステータス
	private int _hp;
	private int _atk;
	private int _def;
	// 属性
	private int _fire;
	private int _ice;
	private int _light;
	private int _dark;

	private int _weight;
	private int _pick;
	private int _infect;
    private int _price;
    // 特殊状態
    private int _exState;
    private int _exStatePow;
    // 特殊属性
    private int _exElement;
    private int _exElementPow;

	// 装備未装着状態
	private static EquipInv _blank;


	/// <summary>
	/// With no bonus, all stat deltas are zero, and the ex fields and _equipped keep their default
	/// zero and false.
	/// </summary>
	public EquipInv ( int eId = 0, int cId = -1, int created = 0, EquipBonus bonus = null)
	{
		_equipId = eId;
		_charaId = cId;
        _created = created;
		if (bonus != null) {
			createEquip (bonus);
		} else {
			_hp = 0;
			_atk = 0;
			_def = 0;
			_fire = 0;
			_ice = 0;
			_light = 0;
			_dark = 0;
			_weight = 0;
			_pick = 0;
			_infect = 0;
			_price = 0;
		}
	}
	~EquipInv(){
	}

	// blank
	public static EquipInv getBlank(){
		// A single shared blank instance is created lazily and flagged as equipped. Every caller
		// gets the same object, so changing it affects every empty slot.
		if (_blank == null) {
			_blank = new EquipInv (0, -1, 0, null);
            _blank._exState = 0;
            _blank._exElement = 0;
            _blank.SetEquipped();
		}
		return _blank;
	}

	// 初期武器
	public EquipInv createEquip(EquipBonus ee)
	{
		_hp = ee.hp;
		_atk = ee.atk;
		_def = ee.def;
		_fire = ee.fire;
		_ice = ee.ice;
		_light = ee.light;
		_dark = ee.dark;
		_weight = ee.weight;
		_pick = ee.pick;
		_infect = ee.infect;
        _price = ee.price;
        _exState = ee.exState;
        _exStatePow = ee.exStatePow;
        _exElement = ee.exElement;
        _exElementPow = ee.exElementPow;
		return this;
	}

    // compoLevel 0:通常 1:貴重な素材 2:奇妙な素材
	public EquipInv compoEquip(int compoLevel, EquipBonus eb, float exBonus, float powBonus){
		// Stats are added before the ex rolls because getExState and getExElement read the
		// combined values, including this bonus.
		_hp += eb.hp;
		_atk += eb.atk;
		_def += eb.def;
		_fire += eb.fire;
		_ice += eb.ice;
		_light += eb.light;
		_dark += eb.dark; 
		_weight += eb.weight;
		_pick += eb.pick;
		_infect += eb.infect;
		_price += eb.price;

		// Ex values are rolled only when CompoManager reports a positive percentage for
		// Const.EQUIP_EX_POW_MIN; otherwise all four are cleared.
		if( CompoManager.instance.getExPowPercent(Const.EQUIP_EX_POW_MIN) > 0 ) {
			_exState = getExState(exBonus);
			_exElement = getExElement(exBonus);
	        _exStatePow = CompoManager.instance.getExPow(powBonus);
	        _exElementPow = CompoManager.instance.getExPow(powBonus);
		} else {
	        _exState = 0;
	        _exElement = 0;
	        _exStatePow = 0;
	        _exElementPow = 0;
		}

		_created = Const.EQUIP_CREATED;
		return this;
	}
    public EquipInv recompoEquip(int compoLevel, float exBonus, float powBonus)
    {
        // The ex fields are cleared first, so a skipped or failed roll leaves no special state or
        // element. The stat deltas are kept.
        _exState = 0;
        _exElement = 0;
        _exStatePow = 0;
        _exElementPow = 0;

        if( CompoManager.instance.getExPowPercent(Const.EQUIP_EX_POW_MIN) > 0 ) {
	        _exState = getExState(exBonus);
	        _exElement = getExElement(exBonus);
	        _exStatePow = CompoManager.instance.getExPow(powBonus);
	        _exElementPow = CompoManager.instance.getExPow(powBonus);
		}

        _created = Const.EQUIP_CREATED;
        return this;
    }

    /// <summary>
    /// Equality is reference identity, and the constant hash stays consistent with that.
    /// </summary>
    public override bool Equals(object obj) {
        if (this == obj)
        {
            return true;
        }
        return false;
    }
    public override int GetHashCode() {
        return 0;
    }


	public int equipId
	{
		get {
			return _equipId;
		}
	}
    public int created {
		get {
			return _created;
		}
	}
    public bool equipped
    {
        get
        {
            // An item that was never created reports as equipped even if SetEquipped was not
            // called.
            return _equipped || created == Const.EQUIP_NOT_CREATED;
        }
    }
    public void SetEquipped()
    {
        _equipped = true;
    }
    public int charaId {
		get{
			return _charaId;
		}
		set{
			_charaId = value;
		}
	}

    public int exState
    {
        get
        {
            return _exState;
        }
    }
    public int exElement
    {
        get
        {
            return _exElement;
        }
    }
    public int exStatePow
    {
        get
        {
            return _exStatePow;
        }
    }
    public int exElementPow
    {
        get
        {
            return _exElementPow;
        }
    }

    public string name {
        get {
            return fixName();
        }
    }

    private string fixName() {
        string tmpName = string.Empty;
        string tmpCreated = string.Empty;

        // Each prefix is looked up by [type, power], so both ex values must lie within the name
        // tables' bounds. A space follows only a non-empty prefix, and the material suffix is
        // added only for uncreated, non-blank items.
        tmpName += Const.EQUIP_EX_ELEMENT_NAME[_exElement,_exElementPow];
        tmpName += Const.EQUIP_EX_STATE_NAME[_exState,_exStatePow];
        tmpName += tmpName != string.Empty ? " " : string.Empty;

        tmpCreated += _created == Const.EQUIP_NOT_CREATED && equip.id != Const.EQUIP_BLANK_ID ? Const.EQUIP_EX_MATERIAL_NAME : string.Empty;

        return tmpName + equip.name + tmpCreated;
    }
	public int type { 
		get{
			return equip.type;
		}
	}
	public int hp {
		get {
			return _hp + equip.hp;
		}
	}

	public int atk {
		get {
			return _atk + equip.atk;
		}
	}
	public int def {
		get {
			return _def + equip.def;
		}
	}
	public int fire {
		get {
			return _fire + equip.fire;
		}
	}
	public int ice {
		get {
			return _ice + equip.ice;
		}
	}
	public int light {
		get {
			return _light + equip.light;
		}
	}
	public int dark {
		get {
			return _dark + equip.dark;
		}
	}

	public int weight {
		get {
			return _weight + equip.weight;
		}
	}
	public int pick {
		get {
			return _pick + equip.pick;
		}
	}
	public int infect {
		get {
			return _infect + equip.infect;
		}
	}

	public override int rarity {
		get {
			return fixRarity();
		}
	}
    
	private int fixRarity() {
		return equip.rarity;
	}
	public override int price {
		get {
			return _price + equip.price;
		}
	}

	public Equip equip {
		get{
			return Equip.ID( _equipId );
		}
	}

	public int getExState(float exBonus) {
		// 最大値のステイタスを採用
		List<int> ex = new List<int> ();
		// The candidates are {0, hp, atk, def}, and IndexOf returns the first index holding the
		// maximum, so ties go to the earlier stat and all non-positive stats give 0. For example,
		// hp 5, atk 8 and def 8 yield 2. getEx then decides whether any state is granted.
		int max = 0;
		ex.Add (0);
		ex.Add (hp);
		ex.Add (atk);
		ex.Add (def);
		ex.ForEach(i => {
			max = Math.Max(max, i);
		});
		return CompoManager.instance.getEx(exBonus) ? ex.IndexOf(max) : 0;
	}
	public int getExElement(float exBonus) {
		// The same selection runs over {0, fire, ice, light, dark} and gives 1 to 4 for the
		// strongest element, or 0.
		List<int> ex = new List<int> ();
		int max = 0;
		ex.Add (0);
		ex.Add (fire);
		ex.Add (ice);
		ex.Add (light);
		ex.Add (dark);
		ex.ForEach(i => {
			max = Math.Max(max, i);
		});
		return CompoManager.instance.getEx(exBonus) ? ex.IndexOf(max) : 0;
	}
}
