/*
 * Enemy action definitions are read lazily from the "DB - EnemyAction" CSV table and kept in a
 * static dictionary keyed by id, so repeated lookups return the same object. ID inserts the blank
 * entry on first use, then adds and loads any unseen id from the CSV row whose index equals that
 * id. The properties are read-only views of the loaded fields.
 */
using System.Collections.Generic;

// 敵の行動
public class EnemyAction
{
    private int _id;
    private int _type;
    private string _name;
    private string _caption;
    private int _pow;
    private int _speed;
    private int _target;
	private int _element;

    /*** コンストラクタ ***/
    private EnemyAction() { }

    public static Dictionary<int, EnemyAction> __instance = new Dictionary<int, EnemyAction>();

    public static EnemyAction ID(int i)
    {
        // The blank-id entry is created on the very first lookup, whatever id is asked for.
        if (__instance.Count == 0)
        {
            __instance.Add(Const.ITEM_BLANK_ID, new EnemyAction());
            __instance[Const.ITEM_BLANK_ID].loading(Const.ITEM_BLANK_ID);
        }
        // The entry must exist before loading because loading assigns through __instance[i]. When
        // the table is missing or the row is out of range, the entry stays cached with default
        // zero and null fields.
        if (!__instance.ContainsKey(i))
        {
            __instance.Add(i, new EnemyAction());		// 場所だけ確保する
            __instance[i].loading(i);
            return __instance[i];
        }
        return __instance[i];
    }

    // データ読み込み
    public void loading(int i)
    {
        if (i == Const.ITEM_BLANK_ID)
        {
            __instance[i]._id = Const.ITEM_BLANK_ID;
            __instance[i]._type = 0;
            __instance[i]._name = Const.ITEM_BLANK_NAME;
            __instance[i]._caption = string.Empty;
            __instance[i]._pow = 0;
            __instance[i]._speed = 0;
			__instance[i]._element = 0;
            __instance[i]._target = 0;
        }
        else
        {
            DBcsvData csv = CSVManager.instance.GetDBcsvData("DB - EnemyAction");
            // Row i is read only when the table is present and i is below ColumnSize.
            if (csv != null && csv.ColumnSize > i)
            {
                __instance[i]._id = csv.GetData2Int("id", i);
                __instance[i]._type = csv.GetData2Int("type", i);
                __instance[i]._name = csv.GetData("name", i);
                __instance[i]._caption = csv.GetData("caption", i);
                __instance[i]._pow = csv.GetData2Int("pow", i);
                __instance[i]._speed = csv.GetData2Int("speed", i);
				__instance[i]._element = csv.GetData2Int("element", i);
                __instance[i]._target = csv.GetData2Int("target", i);
            }
        }
    }

    public int id
    {
        get
        {
            return _id;
        }
    }
    public int type
    {
        get
        {
            return _type;
        }
    }
    public string name
    {
        get
        {
            return _name;
        }
    }
    public string caption
    {
        get
        {
            return _caption;
        }
    }
    public int pow
    {
        get
        {
            return _pow;
        }
    }
    public int target
    {
        get
        {
            return _target;
        }
    }
	public int element
	{
		get
		{
			return _element;
		}
	}
    public int speed
    {
        get
        {
            return _speed;
        }
    }

}
