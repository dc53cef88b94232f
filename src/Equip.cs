using UnityEngine;
using System.Collections.Generic;

//!! csv table [id, type , name, caption, rarity, hp, atk, def, fire, ice, light, dark, weight, pick, infect, price]

public class Equip {
	private int		_id;
	private int		_type;
	private string	_name;
	private string	_caption;
	private int		_hp;
	private int		_atk;
	private int		_def;
	private int		_fire;
	private int		_ice;
	private int		_light;
	private int		_dark;
	private int		_weight;
	private int		_pick;
	private int		_infect;
	private int		_rarity;
	private int		_price;

	/// <summary>
	/// Instances come only from ID(), so every Equip is created and cached inside __instance.
	/// </summary>
	private Equip () {}

	public static Dictionary<int, Equip>	__instance = new Dictionary<int, Equip>();
	/// <summary>
	/// Returns the cached equip for id i, loading it on first request. The blank entry is seeded
	/// before any other id so an empty cache always holds it.
	/// </summary>
	public static Equip ID(int i)
	{
		if (__instance.Count == 0) { //!! if no data declared, add blank data
			__instance.Add(Const.EQUIP_BLANK_ID, new Equip());
			// loading() writes through __instance[i], so the entry must be added to the dictionary
			// before it is called.
			__instance[Const.EQUIP_BLANK_ID].loading(Const.EQUIP_BLANK_ID);
		}
		if(__instance.ContainsKey(i) != true) { //! load on first request and cache
			__instance.Add(i, new Equip());
			__instance[i].loading(i);
			return __instance[i];
		}
		return __instance[i];
	}

	//!! load data from CSVManager instance
	public void	loading(int i) {
		// The blank equip never reads the CSV; its stats are zero and its caption is empty.
		if(i == Const.EQUIP_BLANK_ID) {
			__instance[i]._id			=	Const.EQUIP_BLANK_ID;
			__instance[i]._type			=	0;
			__instance[i]._name			=	Const.ITEM_BLANK_NAME;
			__instance[i]._caption		=	string.Empty;
			
			__instance[i]._rarity		=	0;

			__instance[i]._hp			=	0;
			__instance[i]._atk			=	0;
			__instance[i]._def			=	0;
			__instance[i]._fire			=	0;
			__instance[i]._ice			=	0;
			__instance[i]._light		=	0;
			__instance[i]._dark			=	0;

			__instance[i]._weight		=	0;
			__instance[i]._pick			=	0;
			__instance[i]._infect		=	0;
		}
		else {
			// The id doubles as the row index into the CSV table.
			DBcsvData csv = CSVManager.instance.GetDBcsvData("DB - Equip"); //! equip type db
			// When the table is missing or i is past its last row, the equip is still cached with
			// default fields: null strings and zero stats.
			if(csv != null && csv.ColumnSize > i) {
				__instance[i]._id			=	csv.GetData2Int("id", i);

				__instance[i]._type			=	csv.GetData2Int("type", i);
				__instance[i]._name			=	csv.GetData("name", i);
				__instance[i]._caption		=	csv.GetData("caption", i);
				
				__instance[i]._rarity		=	csv.GetData2Int("rarity", i);

				__instance[i]._hp			=	csv.GetData2Int("hp", i);
				__instance[i]._atk			=	csv.GetData2Int("atk", i);
				__instance[i]._def			=	csv.GetData2Int("def", i);
				__instance[i]._fire			=	csv.GetData2Int("fire", i);
				__instance[i]._ice			=	csv.GetData2Int("ice", i);
				__instance[i]._light		=	csv.GetData2Int("light", i);
				__instance[i]._dark			=	csv.GetData2Int("dark", i);

				__instance[i]._weight		=	csv.GetData2Int("weight", i);
				__instance[i]._pick			=	csv.GetData2Int("pick", i);
				__instance[i]._infect		=	csv.GetData2Int("infect", i);

				// Price is set only on this path; the blank equip keeps the default price of zero.
				__instance[i]._price		=	csv.GetData2Int("price", i);
			}
		}
	}

	public int		id	{
		get { return _id; }
	}
	public int		type	{
		get { return this._type; }
	}
	public string	name	{
		get { return this._name; }
	}
	public string	caption	{
		get { return this._caption; }
	}
	public int		rarity	{
		get { return this._rarity; }
	}

	public int		hp	{
		get { return this._hp; }
	}
	public int		atk	{
		get { return this._atk; }
	}
	public int		def	{
		get { return this._def; }
	}

	public int		fire	{
		get { return this._fire; }
	}
	public int		ice	{
		get { return this._ice; }
	}
	public int		light	{
		get { return this._light; }
	}
	public int		dark	{
		get { return this._dark; }
	}

	public int		weight	{
		get { return this._weight; }
	}
	public int		pick	{
		get { return this._pick; }
	}
	public int		infect	{
		get { return this._infect; }
	}
	public int		price	{
		get { return this._price; }
	}
}
