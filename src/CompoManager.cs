using UnityEngine;

/// <summary>
/// CompoManager
///  Createctリザルト演算
/// </summary>
public class CompoManager {

	/// <summary>
	/// インスタンス
	/// </summary>
	private static CompoManager __instance;
	
	/// <summary>
	/// プレイヤー情報
	/// </summary>
	private Player _player = Player.instance;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	private CompoManager(){}

	/// <summary>
	/// デストラクタ
	/// </summary>
	~CompoManager(){}


	/// <summary>
	/// CompoManager取得
	/// </summary>
	public static CompoManager instance {
		get {
			return getInstance();
		}
	}

	/// <summary>
	/// CompoManagerインスタンス取得
	/// </summary>
	/// <returns>CompoManager取得</returns>
	private static CompoManager getInstance() {
		// Lazy singleton with no locking, so it is built on first use from whatever thread reaches
		// it.
		if(__instance != null) return __instance;
		__instance = new CompoManager();
		return __instance;
	}


	/// <summary>
	/// EXランク抽選
	/// </summary>
	public int getExPow(float powBonus) {
		// r is 1 to 100 inclusive; the int upper bound of Random.Range is exclusive.
		int r = Random.Range(1, 101);
		int result = 0;
		// Ranks are tried from EQUIP_EX_POW_MAX - 1 down to 1, and the first rank whose scaled
		// percent reaches r wins; if none does, 0 is returned. Example: r = 40, percent 20 with
		// powBonus 2.5 gives 50, so that rank wins.
		for (int i = 1; i < Const.EQUIP_EX_POW_MAX; i ++) {
			if (r <= getExPowPercent(Const.EQUIP_EX_POW_MAX - i) * powBonus) {
				result = Const.EQUIP_EX_POW_MAX - i;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// EXパワー発生ランク率
	/// ランク =(0～7) 0は発生しない
	/// </summary>
	public int getExPowPercent(int rank) {
		// compoLevel and rank index the table directly, so either one out of range throws.
		return Const.COMPO_EX_RANK[_player.compoLevel, rank];
	}

	/// <summary>
	/// EXステータス発生判定
	/// 発生した場合true
	/// </summary>
	public bool getEx(float exBonus) {
		int r = Random.Range(1, 101);
		// Percents above 100 after scaling always succeed.
		if (r <= getExPowPercent(Const.EQUIP_EX_POW_MIN) * exBonus) {
			return true;
		}
		return false;
	}
}
