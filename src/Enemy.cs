/*
 * Enemy definitions are read lazily from the "DB - Enemy" CSV table and cached per id in a static
 * dictionary, so each id is loaded once and the same object is returned afterwards. ID seeds the
 * blank entry on first use, then creates and loads missing ids. loading fills the fields from the
 * row whose index equals the id and links the battle manager. getAction asks that manager about
 * the turn number to choose between the configured actions and a fixed time-up action.
 */
using System.Collections.Generic;


public class Enemy{
	private int _id;
	private int _type;
	private string _name;
	private string _caption;
	private int _hp;
	private int _atk;
	private int _def;
	// 属性
	private int _fire;
	private int _ice;
	private int _light;
	private int _dark;
	private int _infect;
    // 敵の行動
    private int _normalActionId;
    private int _extraActionId;
    private int _bossActionId;

	// 参照するためのマネージャ
	public BattleManager _battleMng;
	// EnemyImage - ID
	public int _imageID;
	// 浮遊≒地面との距離
	public float _earthHeight;

	/*** コンストラクタ ***/
	private Enemy () {}
	
	public static Dictionary<int, Enemy> __instance = new Dictionary<int, Enemy>();

	/// <summary>
	/// The first call, whatever i is, adds the blank-id entry, so the dictionary is never empty
	/// afterwards.
	/// </summary>
	public static Enemy ID( int i ) {
		if( __instance.Count == 0 ){
			__instance.Add(Const.ITEM_BLANK_ID, new Enemy());
			__instance[Const.ITEM_BLANK_ID].loading(Const.ITEM_BLANK_ID);
		}
		// The entry is added before loading because loading writes through __instance[i]. If the
		// CSV is missing or the row is out of range, the entry keeps zero and null fields and
		// stays cached that way.
		if( !__instance.ContainsKey( i ) ) {
			__instance.Add (i, new Enemy ());		// 場所だけ確保する
			__instance [i].loading (i);
			return __instance [i];
		}
		return __instance[i];
	}
	
	// データ読み込み
	public void loading(int i) {
		if (i == Const.ITEM_BLANK_ID) {
			__instance [i]._id = Const.ITEM_BLANK_ID;
			__instance [i]._type = 0;
			__instance [i]._name = Const.ITEM_BLANK_NAME;
			__instance [i]._caption = string.Empty;
			__instance [i]._hp = 0;
			__instance [i]._atk = 0;
			__instance [i]._def = 0;
			__instance [i]._fire = 0;
			__instance [i]._ice = 0;
			__instance [i]._light = 0;
			__instance [i]._dark = 0;
			__instance [i]._infect = 0;
            __instance[i]._normalActionId = 0;
            __instance[i]._extraActionId = 0;
            __instance[i]._bossActionId = 0;
			_imageID = 0;
			_earthHeight = 0;
		} else {
			DBcsvData csv = CSVManager.instance.GetDBcsvData("DB - Enemy");
			// Row i is read only when the table is present and i is below ColumnSize.
			if (csv!=null && csv.ColumnSize > i){
				__instance [i]._id = csv.GetData2Int ("id", i);
				__instance [i]._type = csv.GetData2Int ("type", i);
				__instance [i]._name = csv.GetData ("name", i);
				__instance [i]._caption = csv.GetData ("caption", i);
				__instance [i]._hp = csv.GetData2Int ("hp", i);
				__instance [i]._atk = csv.GetData2Int ("atk", i);
				__instance [i]._def = csv.GetData2Int ("def", i);
				__instance [i]._fire = csv.GetData2Int ("fire", i);
				__instance [i]._ice = csv.GetData2Int ("ice", i);
				__instance [i]._light = csv.GetData2Int ("light", i);
				__instance [i]._dark = csv.GetData2Int ("dark", i);
				__instance [i]._infect = csv.GetData2Int ("infect", i);
				__instance [i]._normalActionId = csv.GetData2Int ("normal_action_id", i);
				__instance [i]._extraActionId = csv.GetData2Int ("extra_action_id", i);
				__instance [i]._bossActionId = csv.GetData2Int ("boss_action_id", i);
				__instance [i]._imageID = csv.GetData2Int ("image_id", i);
				__instance [i]._earthHeight = csv.GetData2Float ("earth_height", i);
			}
		}
		// Set for every id, including blank and unfilled entries, because getAction calls into it.
		__instance [i]._battleMng = BattleManager.instance;
	}

	public int id {
		get {
			return _id;
		}
	}
	public int type {
		get {
			return _type;
		}
	}
	public string name {
		get {
			return _name;
		}
	}
	public string caption {
		get {
			return _caption;
		}
	}
	public int hp {
		get {
			return _hp;
		}
	}
	public int atk {
		get {
			return _atk;
		}
	}
	public int def {
		get {
			return _def;
		}
	}
	public int fire {
		get {
			return _fire;
		}
	}
	public int ice {
		get {
			return _ice;
		}
	}
	public int light {
		get {
			return _light;
		}
	}
	public int dark {
		get {
			return _dark;
		}
	}
	public int infect {
		get {
			return _infect;
		}
	}

    // ターンに応じた行動選択
    public EnemyAction getAction(int turn)
    {
        // Checks run from lowest to highest priority, each overriding the last: boss beats extra,
        // and time-up beats both, while an id of 0 means no extra or boss action. For example, a
        // turn that is both an extra and a boss turn, with both ids set, yields the boss id.
        int actionId = _normalActionId;
		if (_battleMng.extraActionTurn(turn) && _extraActionId != 0)
        {
            actionId = _extraActionId;
        }
		if (_battleMng.bossActionTurn(turn) && _bossActionId != 0)
        {
            actionId = _bossActionId;
        }
        if (turn >= Const.QUEST_TIMEUP_TURN)
        {
            actionId = 31;
        }
        return EnemyAction.ID(actionId);
    }
}
