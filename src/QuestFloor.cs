using UnityEngine;
using System.Collections.Generic;

//!! csv table [id, coin, exp, item_id, equip_id, num]

public class QuestFloor {
	private int		_id;
	private int		_coin;
	private int		_exp;
	// Starts empty, so a floor past the table gives no reward rather than a null treasure.
	private Treasure	_treasure = new Treasure(0, 0, 0);

	/// <summary>
	/// Instances come only from ID(), so every QuestFloor is created and cached inside __instance.
	/// </summary>
	private QuestFloor () {}

	public static Dictionary<int, QuestFloor>	__instance = new Dictionary<int, QuestFloor>();
	/// <summary>
	/// Returns the cached floor for id i, loading it on first request. The blank entry is seeded
	/// before any other id so an empty cache always holds it.
	/// </summary>
	public static QuestFloor ID(int i)
	{
		if (__instance.Count == 0) { //!! if no data declared, add blank data
			__instance.Add(Const.ITEM_BLANK_ID, new QuestFloor());
			__instance[Const.ITEM_BLANK_ID].loading(Const.ITEM_BLANK_ID);
		}
		if(__instance.ContainsKey(i) != true) { //! load on first request and cache
			__instance.Add(i, new QuestFloor());
			__instance[i].loading(i);
			return __instance[i];
		}
		return __instance[i];
	}

	//!! load data from CSVManager instance
	public void	loading(int i) {
		if(i == Const.ITEM_BLANK_ID) {
			__instance[i]._id			=	Const.ITEM_BLANK_ID;
			__instance[i]._coin			=	0;
			__instance[i]._exp			=	0;
			__instance[i]._treasure		=	new Treasure(0, 0, 0);
		}
		else {
			// The id doubles as the row index into the CSV table.
			DBcsvData csv = CSVManager.instance.GetDBcsvData("DB - QuestFloor");
			if(csv != null && csv.ColumnSize > i) {
				__instance[i]._id			=	csv.GetData2Int("id", i);
				__instance[i]._coin			=	csv.GetData2Int("coin", i);
				__instance[i]._exp			=	csv.GetData2Int("exp", i);
				__instance[i]._treasure		=	new Treasure(
					csv.GetData2Int("item_id", i),
					csv.GetData2Int("equip_id", i),
					csv.GetData2Int("num", i));
			}
		}
	}

	public int		id	{
		get { return _id; }
	}
	public int		coin	{
		get { return this._coin; }
	}
	public int		exp	{
		get { return this._exp; }
	}
	public Treasure	treasure	{
		get { return this._treasure; }
	}
}
