/*
 * Root behaviour of the dungeon scene. It registers itself with the scene manager, shows the floor
 * info and retire button on the shared info bar while active, and runs the retire confirmation.
 * RetireButton opens a yes/no window and sets a flag. UpdateRetireCheck, called every frame and
 * from IsRetireChecking, clears the flag once the window stops running and drops the current quest
 * on yes.
 */
using UnityEngine;

/// <summary>
/// ダンジョンシーンのルート
/// </summary>
public class DungeonMain : MainSceneBehaviour
{
	// リタイア確認中
	private bool m_bRetireChecking = false;

	private const string RETIRE_MESSAGE = "要放弃这次探索吗？";

	void Start()
	{
		RegisterSceneManager(DungeonConst.SCENE_NAME);
		Initialize();
	}

	void Update()
	{
		UpdateRetireCheck();
	}

	#region IReusable
	public override void Initialize()
	{
		ShowInfoBar();
	}

	public override void Reinitialize()
	{
		ShowInfoBar();
	}

	public override void Cleanup()
	{
		// Both teardown and setup return early while the resident MessageSystem has not yet set
		// itself in SceneManager.
		if (SceneManager.messageSystem == null) { return; }
		SceneManager.messageSystem.commonInfoBar.HideDungeonInfo();
		SceneManager.messageSystem.commonInfoBar.HideRetire();
	}

	// インフォバーに階層情報とリタイアボタンを出す
	private void ShowInfoBar()
	{
		if (SceneManager.messageSystem == null) { return; }
		SceneManager.messageSystem.commonInfoBar.ShowDungeonInfo();
		SceneManager.messageSystem.commonInfoBar.ShowRetire();
	}
	#endregion

	#region 現在地
	// 現在のクエストID（クエスト無しは0）
	public int GetNowStage()
	{
		QuestInv quest = Player.instance.getCurrentQuestInv();
		return (quest != null) ? quest.quest.id : 0;
	}

	// 現在の階層（クエスト無しは0）
	public int GetNowFloor()
	{
		QuestInv quest = Player.instance.getCurrentQuestInv();
		return (quest != null) ? quest.nowFloor : 0;
	}
	#endregion

	#region リタイア
	/// <summary>
	/// リタイア確認ウィンドウを開く
	/// </summary>
	public void RetireButton()
	{
		CommonMessageWindow window = SceneManager.messageSystem.commonMessageWindow;
		window.SetSelectTypeYesNo();
		window.SetMessage(RETIRE_MESSAGE);
		window.BeginMessageWindow();
		m_bRetireChecking = true;
	}

	/// <summary>
	/// 確認ウィンドウで選ぶまでtrue
	/// </summary>
	public bool IsRetireChecking()
	{
		// 選択直後でも正しく返すため、ここでも結果を見る
		UpdateRetireCheck();
		return m_bRetireChecking;
	}

	// 選択されたら確認終了、YESならクエスト終了
	private void UpdateRetireCheck()
	{
		if (!m_bRetireChecking) { return; }

		CommonMessageWindow window = SceneManager.messageSystem.commonMessageWindow;
		// While the window is still open the flag stays set, so callers keep seeing a pending
		// check.
		if (window.isRunning) { return; }

		m_bRetireChecking = false;
		if (window.IsSelectResultYES()) {
			Player.instance.setCurrentQuestInv(null);
		}
	}
	#endregion
}
