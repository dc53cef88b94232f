using UnityEngine;
using System.Collections.Generic;

//!! csv table [id, name, max_floor]

public class Quest {
	private int		_id;
	private string	_name;
	private int		_maxFloor;

	/// <summary>
	/// Instances come only from ID(), so every Quest is created and cached inside __instance.
	/// </summary>
	private Quest () {}

	public static Dictionary<int, Quest>	__instance = new Dictionary<int, Quest>();
	/// <summary>
	/// Returns the cached quest for id i, loading it on first request. The blank entry is seeded
	/// before any other id so an empty cache always holds it.
	/// </summary>
	public static Quest ID(int i)
	{
		if (__instance.Count == 0) { //!! if no data declared, add blank data
			__instance.Add(Const.ITEM_BLANK_ID, new Quest());
			__instance[Const.ITEM_BLANK_ID].loading(Const.ITEM_BLANK_ID);
		}
		if(__instance.ContainsKey(i) != true) { //! load on first request and cache
			__instance.Add(i, new Quest());
			__instance[i].loading(i);
			return __instance[i];
		}
		return __instance[i];
	}

	//!! load data from CSVManager instance
	public void	loading(int i) {
		if(i == Const.ITEM_BLANK_ID) {
			__instance[i]._id			=	Const.ITEM_BLANK_ID;
			__instance[i]._name			=	Const.ITEM_BLANK_NAME;
			__instance[i]._maxFloor		=	0;
		}
		else {
			// The id doubles as the row index into the CSV table.
			DBcsvData csv = CSVManager.instance.GetDBcsvData("DB - Quest");
			// Past the last row the quest keeps default fields: a null name and zero floors.
			if(csv != null && csv.ColumnSize > i) {
				__instance[i]._id			=	csv.GetData2Int("id", i);
				__instance[i]._name			=	csv.GetData("name", i);
				__instance[i]._maxFloor		=	csv.GetData2Int("max_floor", i);
			}
		}
	}

	public int		id	{
		get { return _id; }
	}
	public string	name	{
		get { return this._name; }
	}
	public int		maxFloor	{
		get { return this._maxFloor; }
	}
}
