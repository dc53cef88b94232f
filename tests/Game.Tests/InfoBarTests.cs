/*
 * Drives the common info bar through whole frames of the stubbed player loop and checks what its
 * labels, sprites and child objects show. Each test rebuilds the scene, sets the player's hero,
 * coins and current quest, fetches the bar from the message system and calls Host.Frame so the bar
 * refreshes before it is read. Input goes in through Host.PressKey and SendMessage, and most
 * checks follow a Host.Frame, since the bar picks up changes on the next frame. The tests change
 * the shared Player singleton, so the class saves and restores the hero's level and exp around
 * each test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class InfoBarTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so these initializers capture the hero's level
	/// and exp before the test changes them, and Dispose puts them back afterwards.
	/// </summary>
	int lv = Player.instance.noman.level, exp = Player.instance.noman.exp;

	public void Dispose() { Player.instance.noman.level = lv; Player.instance.noman.exp = exp; }

	// Player: noman level 5 with 260 exp, 12345 coins, quest 2 at floor 3 (+3 pending) of 6
	static CommonInfoBar Bar(TimeSpan left, bool dungeon = false)
	{
		Scene.Reset();
		Player p = Player.instance;
		p.noman.level = 5; p.noman.exp = 260; p.coin = 12345;
		// The dungeon case builds a scene object named after the dungeon scene, carrying
		// SceneManager and DungeonMain, in place of the tables, so later code can find a
		// DungeonMain to retire from.
		if (dungeon) { GameObject d = new GameObject(DungeonConst.SCENE_NAME); d.AddComponent<SceneManager>(); d.AddComponent<DungeonMain>(); }
		else Scene.Tables();
		// The quest is set after the scene exists and before the first frame, so that frame
		// already draws it.
		p.setCurrentQuestInv(new QuestInv(2, DateTime.Now + left) { nowFloor = 3, nextFloor = 3, endFloor = 6 });
		CommonInfoBar bar = Scene.MessageSystem().commonInfoBar;
		// One frame lets the bar fill its labels from the player and quest before the caller reads
		// them.
		Host.Frame();
		return bar;
	}

	/// <summary>
	/// Counts the separator sprites drawn on the quest progress bar; the first test expects six for
	/// a quest whose endFloor is 6.
	/// </summary>
	static int Marks(CommonInfoBar bar) { return bar.GetComponentsInChildren<UISprite>().Count(s => s.spriteName == "SeparateBar"); }

	static bool On(Component c) { return c.gameObject.activeSelf; }

	// The bar shows the player's level, exp, coins and the quest with its time and progress
	[Fact]
	public void BarShowsPlayerAndQuest()
	{
		// The extra half second leaves room for the time spent before the frame, so the whole
		// seconds shown are expected to stay at 1:02:05.
		CommonInfoBar bar = Bar(new TimeSpan(1, 2, 5) + TimeSpan.FromMilliseconds(500));
		// Level 5 is shown zero-padded, and 260 total exp is expected to read as 60 of the 100
		// needed at this level, which also gives the 0.6 bar fill.
		Assert.Equal("05", bar.m_labelLvNum.text);
		Assert.Equal("60/100", bar.m_labelEXPNum.text);
		Assert.Equal(0.6f, bar.m_spriteEXPBar.fillAmount, 4);
		Assert.Equal("12,345", bar.m_labelCoinNum.text);
		Assert.EndsWith("忘れられた遺跡", bar.m_labelMapName.text);
		Assert.Equal("1:02:05", bar.m_labelNextTime.text);
		// With nowFloor and nextFloor both 3 and endFloor 6, the seen part is expected to be full
		// and the visited part half, since 3 / 6 = 0.5.
		Assert.Equal(1f, bar.m_spriteQuestProgressBarCanSee.fillAmount, 4);
		Assert.Equal(0.5f, bar.m_spriteQuestProgressBarSaw.fillAmount, 4);
		Assert.Equal(6, Marks(bar));
	}

	// Under an hour mm:ss; quest ended: no marks, "未探索", "00:00"; EXP press swaps panels
	[Fact]
	public void TimeQuestEndAndExpPanel()
	{
		// Under an hour the hours are dropped, so 4 min 7.5 s reads as 04:07.
		CommonInfoBar bar = Bar(new TimeSpan(0, 4, 7) + TimeSpan.FromMilliseconds(500));
		Assert.Equal("04:07", bar.m_labelNextTime.text);
		// Clearing the quest and running a frame empties the map name, timer, progress and
		// separators.
		Player.instance.setCurrentQuestInv(null);
		Host.Frame();
		Assert.Equal(0, Marks(bar));
		Assert.Equal("未探索", bar.m_labelMapName.text);
		Assert.Equal("00:00", bar.m_labelNextTime.text);
		Assert.Equal(0f, bar.m_spriteQuestProgressBarCanSee.fillAmount);
		// Holding EXP swaps the map and time labels for the exp detail panel, which shows 40 still
		// needed and the 260 total.
		bar.gameObject.SendMessage("OnEXPPress");
		Host.Frame();
		Assert.True(bar.m_goEXPInfo.activeSelf);
		Assert.False(On(bar.m_labelMapCap) || On(bar.m_labelNextCap) || On(bar.m_labelMapName) || On(bar.m_labelNextTime));
		Assert.Equal("40", bar.m_labelEXPInfoNext.text);
		Assert.Equal("260", bar.m_labelEXPInfoNow.text);
		// Releasing EXP brings back all four map and timer labels.
		bar.gameObject.SendMessage("OnEXPRelease");
		Host.Frame();
		Assert.False(bar.m_goEXPInfo.activeSelf);
		Assert.True(On(bar.m_labelMapCap) && On(bar.m_labelNextCap) && On(bar.m_labelMapName) && On(bar.m_labelNextTime));
	}

	// Dungeon floor "3-2" or tote counters; back home by press or Escape; retire confirmation; map press
	[Fact]
	public void DungeonCounterBackHomeRetireAndMap()
	{
		CommonInfoBar bar = Bar(TimeSpan.FromHours(1), true);
		// Moving to floor 7 before the next frame changes the counter to the floor format filled
		// with 3 and 2, after three spaces, with an empty item label.
		Player.instance.getCurrentQuestInv().nowFloor = 7;
		Host.Frame();
		GameObject counter = bar.m_labelEquipCount.transform.parent.gameObject;
		Assert.True(counter.activeSelf);
		Assert.Equal("   " + string.Format(DungeonConst.FLOOR_INFO_FORMAT, 3, 2), bar.m_labelEquipCount.text);
		Assert.Equal("", bar.m_labelItemCount.text);
		// The tote counters replace the floor text with the equipment and item counts from Util;
		// hiding them turns off the label's parent, the whole counter.
		bar.ShowTotecounter();
		Host.Frame();
		Assert.Equal(Util.GetEquipCounterText(), bar.m_labelEquipCount.text);
		Assert.Equal(Util.GetItemCounterText(), bar.m_labelItemCount.text);
		bar.HideTotecounter();
		Host.Frame();
		Assert.False(counter.activeSelf);

		// Escape counts as going back home only while the back-home control is shown; when it is
		// hidden, the key is ignored.
		bar.HideBackHome();
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(bar.isBackHome);
		bar.ShowBackHome();
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(bar.isBackHome);
		// ResetBackHome clears the flag at once, and an OnBackHome message sets it without waiting
		// for a frame.
		bar.ResetBackHome();
		Assert.False(bar.isBackHome);
		bar.gameObject.SendMessage("OnBackHome");
		Assert.True(bar.isBackHome);

		Assert.False(bar.IsShowRetire());
		Const.GAME_STEP = 1;
		bar.ShowRetire();
		Assert.True(bar.IsShowRetire());
		DungeonMain dm = SceneManager.GetMainSceneComponent<DungeonMain>();
		CommonMessageWindow win = SceneManager.messageSystem.commonMessageWindow;
		// A retire press opens a yes/no confirmation in the common message window and puts
		// DungeonMain into its retire check.
		bar.gameObject.SendMessage("OnRetire");
		Assert.True(win.isRunning && win.IsSelectTypeYESNO() && dm.IsRetireChecking());
		// A second retire press while the window is still running keeps the message set in
		// between, so it does not rewrite the window's text.
		win.SetMessage("x");
		bar.gameObject.SendMessage("OnRetire");
		Assert.Equal("x", win.m_goMessWindow.GetComponentInChildren<UILabel>().text);
		// Yes, followed by a frame, ends the retire check and drops the current quest.
		win.gameObject.SendMessage("OnYesButton");
		Host.Frame();
		Assert.False(dm.IsRetireChecking());
		Assert.Null(Player.instance.getCurrentQuestInv());

		// nextFloor is left unset for the first map press, made while back-home is still shown;
		// the second press has nextFloor 1 but back-home hidden. Level loads apply at frame end,
		// so the empty name after the one frame shows that neither press loaded a level.
		QuestInv q = new QuestInv(1, DateTime.Now.AddHours(1)) { nowFloor = 1, endFloor = 3 };
		Player.instance.setCurrentQuestInv(q);
		bar.gameObject.SendMessage("OnMapPress");
		q.nextFloor = 1;
		bar.HideBackHome();
		bar.gameObject.SendMessage("OnMapPress");
		Host.Frame();
		Assert.Equal("", Application.loadedLevelName);
		// Only with back-home shown and nextFloor 1 does the press switch to the dungeon scene,
		// which is applied at the end of the frame.
		bar.ShowBackHome();
		bar.gameObject.SendMessage("OnMapPress");
		Host.Frame();
		Assert.Equal(DungeonConst.SCENE_NAME, Application.loadedLevelName);
	}

	// Hidden on the title but RMCount; Show, scene title with and without sprite, RM total
	[Fact]
	public void TitleHideShowSceneTitleAndRM()
	{
		Scene.Reset();
		Scene.Tables();
		// A scene object named TitleMain makes the bar start with every child hidden except
		// RMCount.
		new GameObject("TitleMain");
		CommonInfoBar bar = Scene.MessageSystem().commonInfoBar;
		Host.Frame();
		Transform t = bar.transform;
		for (int i = 0; i < t.childCount; i++)
			Assert.Equal(t.GetChild(i).name == "RMCount", t.GetChild(i).gameObject.activeSelf);
		bar.Show();
		for (int i = 0; i < t.childCount; i++) Assert.True(t.GetChild(i).gameObject.activeSelf);
		// A sprite name enables the title icon; null disables it and leaves only the label.
		bar.SetSceneTitle("Shop", "IconShop");
		Assert.True(bar.m_spriteSceneTitle.enabled);
		Assert.Equal("IconShop", bar.m_spriteSceneTitle.spriteName);
		bar.SetSceneTitle("Menu", null);
		Assert.Equal("Menu", bar.m_labelSceneTitle.text);
		Assert.False(bar.m_spriteSceneTitle.enabled);
		// The RM count is grouped by thousands, led by a full-width space and followed by 元.
		bar.SetRMCount(1234567);
		Assert.Equal("　1,234,567元", bar.m_labelRMCount.text);
	}
}
