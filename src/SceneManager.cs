/*
 * Sorts scene objects under three lazily created roots. MainScene is dropped on the next level
 * load; SubScene is kept across loads; ScenePool is kept across loads but inactive, so pooled
 * scenes stop updating. Awake loads the master CSV tables and talk events. Static fields carry the
 * resident MessageSystem and ItemSelectView, the registered main scenes and the paid product
 * table, and the two transition methods load a level by name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// シーン管理
/// 各メインシーンのルート（MainSceneBehaviour）と同じGameObjectに付ける。
/// 常駐物はSubScene、非表示中のシーンはScenePoolへ移して保持する。
/// </summary>
public class SceneManager : MonoBehaviour
{
	// 常駐サブシーン
	public static MessageSystem messageSystem;
	public static ItemSelectView itemSelectView;

	// 登録済みのメインシーン
	public static List<MainSceneBehaviour> instantScene = new List<MainSceneBehaviour>();

	/// <summary>
	/// 課金アイテムの内容（Const.STORE_PRODUCT_IDと同じ並び）
	/// </summary>
	public class RMData
	{
		public int m_iRM;		// 金額
		public int m_iCrystal;	// 綺羅星の数
	}
	// 商品ごとの金額と綺羅星数
	public static List<RMData> m_RMDataList = new List<RMData>() {
		new RMData() { m_iRM = 100, m_iCrystal = 10 },
		new RMData() { m_iRM = 480, m_iCrystal = 50 },
		new RMData() { m_iRM = 900, m_iCrystal = 100 },
	};

	// ルートオブジェクト名
	private const string MAIN_SCENE_ROOT = "MainScene";
	private const string SUB_SCENE_ROOT  = "SubScene";
	private const string SCENE_POOL_ROOT = "ScenePool";

	// ルート（破棄されたものは==nullになるので、その時は作り直す）
	private static GameObject _goMainScene;
	private static GameObject _goSubScene;
	private static GameObject _goScenePool;

	void Awake()
	{
		// マスターデータの読み込み（読込済みのものは何もしない）
		CSVManager.instance.LoadDBData("DB - Item");
		CSVManager.instance.LoadDBData("DB - Equip");
		CSVManager.instance.LoadDBData("DB - Enemy");
		CSVManager.instance.LoadDBData("DB - EnemyAction");
		CSVManager.instance.LoadDBData("DB - Quest");
		CSVManager.instance.LoadDBData("DB - QuestFloor");
		// 会話イベント（"DB - TalkEvent"は中で読む）
		TalkEvent.LoadData();
	}

	#region ルート
	// メインシーン（シーン読み込みで消える）
	private static GameObject GetMainSceneRoot()
	{
		if (_goMainScene == null) {
			_goMainScene = new GameObject(MAIN_SCENE_ROOT);
		}
		return _goMainScene;
	}

	// サブシーン（常駐）
	private static GameObject GetSubSceneRoot()
	{
		if (_goSubScene == null) {
			_goSubScene = new GameObject(SUB_SCENE_ROOT);
			// Persistent roots are marked DontDestroyOnLoad once, when created; children parented
			// under them persist along with them.
			DontDestroyOnLoad(_goSubScene);
		}
		return _goSubScene;
	}

	// シーンプール（常駐・非アクティブにしてプール中のシーンを止める）
	private static GameObject GetScenePoolRoot()
	{
		if (_goScenePool == null) {
			_goScenePool = new GameObject(SCENE_POOL_ROOT);
			DontDestroyOnLoad(_goScenePool);
			// Deactivating the root stops Update on every pooled object beneath it without
			// changing each object's own active flag.
			_goScenePool.SetActive(false);
		}
		return _goScenePool;
	}

	public static void MoveObject2MainScene(GameObject go)
	{
		// Parenting to a persistent root is what makes an object survive loads; this method
		// instead ties the object to the next level load.
		go.transform.parent = GetMainSceneRoot().transform;
	}

	public static void MoveObject2SubScene(GameObject go)
	{
		go.transform.parent = GetSubSceneRoot().transform;
	}

	public static void MoveObject2ScenePool(GameObject go)
	{
		go.transform.parent = GetScenePoolRoot().transform;
	}
	#endregion

	#region 検索
	public static T GetMainSceneComponent<T>() where T : Component
	{
		// Both searches return null when their root was never created or was destroyed, rather
		// than creating an empty root.
		if (_goMainScene == null) {
			return null;
		}
		return _goMainScene.GetComponentInChildren<T>();
	}

	public static T GetSubSceneComponent<T>() where T : Component
	{
		if (_goSubScene == null) {
			return null;
		}
		return _goSubScene.GetComponentInChildren<T>();
	}

	/// <summary>
	/// 登録済みシーンを名前で探す（無ければnull）
	/// </summary>
	public static MainSceneBehaviour GetResidentMainScene(string name)
	{
		foreach (MainSceneBehaviour scene in instantScene) {
			// 破棄済みのものは飛ばす
			if (scene == null) {
				continue;
			}
			if (scene.gameObject.name == name) {
				return scene;
			}
		}
		return null;
	}

	// 常駐サブシーンが揃ったか
	public static bool IsResidentSubSceneAllLoaded()
	{
		// True only once both statics have been assigned.
		return (messageSystem != null && itemSelectView != null);
	}
	#endregion

	#region シーン遷移
	public void ChangeSceneTitle()
	{
		// Loading a level destroys the MainScene root and everything under it, while SubScene and
		// ScenePool children survive.
		Application.LoadLevel("Title");
	}

	public void ForceChangeSceneDungeon()
	{
		Application.LoadLevel(DungeonConst.SCENE_NAME);
	}
	#endregion
}
