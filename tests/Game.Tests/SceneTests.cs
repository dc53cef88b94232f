/*
 * xUnit tests that run game components through whole frames on the Host and check what they show.
 * Each test calls Scene.Reset, then a builder (Compo, Box, Talk, Check, Sound or Dungeon) lays out
 * the named children the component needs and activates it. The times passed to Scene.Run follow
 * each component's animation steps, so each assertion lands between two steps or after the last
 * one. Play records treasure popups frame by frame into the static seen, at and ys lists, which
 * the assertions after it read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneTests
{
	static GameObject C(GameObject p, string n) => Scene.Child(p, n);
	static T Add<T>(GameObject p, string n) where T : Component => C(p, n).AddComponent<T>();
	/// <summary>
	/// Finds a sprite by child path, such as "TreasurBox/TreasureBoxNotOpen". A path that doesn't
	/// exist makes GetComponent throw a null reference.
	/// </summary>
	static UISprite S(Transform t, string path) => t.FindChild(path).GetComponent<UISprite>();

	/// <summary>
	/// Puts the glyph sprite under SceneB/Glyph, so parent.parent gives the glyph group whose
	/// active state is checked. Scene C starts hidden.
	/// </summary>
	static CompoShow Compo(EquipInv e)
	{
		Scene.Tables();
		CompoShow cs = Scene.Load<CompoShow>(null, "CompoShow");
		cs.m_spriteJin.transform.parent = C(C(cs.gameObject, "SceneB"), "Glyph").transform;
		cs.m_goSceneC.SetActive(false);
		// Both equipment panels get the icon and frame sprites whose names the tests then read.
		foreach (GameObject g in new[] { cs.m_goCompoEquipA, cs.m_goCompoEquipB })
		{
			Add<UISprite>(g, "CreatedItemIcon");
			Add<UISprite>(g, "CreatedItemIconFrame");
		}
		// One frame lets the component start up before the base equipment is set.
		Host.Frame();
		cs.SetBaceEquip(e);
		return cs;
	}

	// A weapon's show runs glyph, slide-in, flash, then ends; both sides show icon and frame
	[Fact]
	public void CompoShowRunsToEnd()
	{
		Scene.Reset();
		// The equipment built from 2 is expected to show WeaponIcon with IconFrame2 on both
		// panels.
		CompoShow cs = Compo(new EquipInv(2));
		GameObject a = cs.m_goCompoEquipA, b = cs.m_goCompoEquipB;
		foreach (GameObject g in new[] { a, b })
			Assert.Equal("WeaponIcon/IconFrame2", S(g.transform, "CreatedItemIcon").spriteName + "/" + S(g.transform, "CreatedItemIconFrame").spriteName);
		cs.BeginCompo();
		// At 0.1 s the glyph is animating and panel A is still off. At 0.5 s both panels are
		// sliding in, A from above and B from below.
		Scene.Run(0.1f);
		Assert.StartsWith("CompoMozi", cs.m_spriteJin.spriteName);
		Assert.False(a.activeSelf);
		Scene.Run(0.4f);
		Assert.True(a.activeSelf && b.activeSelf);
		Assert.InRange(a.transform.localPosition.y, 1f, 399f);
		Assert.InRange(b.transform.localPosition.y, -399f, -1f);
		// At 0.8 s A has settled at y 0 while scene C is still off.
		Scene.Run(0.3f);
		Assert.Equal(0f, a.transform.localPosition.y);
		Assert.False(cs.m_goSceneC.activeSelf);
		// At 1.1 s scene C is on, the glyph group is off and the fade is fully opaque. At 1.6 s
		// the show has ended, both panels are off and the fade is clear.
		Scene.Run(0.3f);
		Assert.True(cs.m_goSceneC.activeSelf && a.activeSelf);
		Assert.False(cs.m_spriteJin.transform.parent.parent.gameObject.activeSelf);
		Assert.Equal(1f, cs.m_spriteFade.alpha);
		Assert.False(cs.IsEndCompoShow());
		Scene.Run(0.5f);
		Assert.True(cs.IsEndCompoShow());
		Assert.False(a.activeSelf || b.activeSelf);
		Assert.Equal(0f, cs.m_spriteFade.alpha);
	}

	// An accessory's icon; a recompose with no materials runs the same show to its end
	[Fact]
	public void CompoShowAccessoryRecompo()
	{
		Scene.Reset();
		CompoShow cs = Compo(new EquipInv(3));
		Assert.Equal("AccessoryIcon", S(cs.m_goCompoEquipB.transform, "CreatedItemIcon").spriteName);
		Assert.Equal("IconFrame1", S(cs.m_goCompoEquipB.transform, "CreatedItemIconFrame").spriteName);
		// A recompose ends after 1.4 s in all, and a new BeginCompo clears the ended state at
		// once.
		cs.BeginRecompo();
		Scene.Run(0.8f);
		Assert.True(cs.m_goCompoEquipA.activeSelf);
		Scene.Run(0.6f);
		Assert.True(cs.IsEndCompoShow() && cs.m_goSceneC.activeSelf);
		cs.BeginCompo();
		Assert.False(cs.IsEndCompoShow());
	}

	/// <summary>
	/// Written by Play and read by the assertions after it: each popup in spawn order, the loop
	/// time each appeared, and the first popup's y on each frame while it exists.
	/// </summary>
	static List<GetItem> seen;
	static List<float> at, ys;

	static TreasureBox Box()
	{
		Scene.Tables();
		// The box needs a current quest, here one ending an hour from now.
		Player.instance.setCurrentQuestInv(new QuestInv(1, DateTime.Now.AddHours(1)));
		new GameObject("TreasureBoxShadow").AddComponent<UISprite>();
		GameObject p = Host.NewPrefab("GetItem");
		UILabel l = Add<UILabel>(p, "Text");
		UISprite i = Add<UISprite>(p, "Icon"), f = Add<UISprite>(p, "Frame");
		GetItem gi = p.AddComponent<GetItem>();
		gi.m_labelText = l; gi.m_spriteIcon = i; gi.m_spriteFrame = f;
		GameObject go = new GameObject("TreasureBox");
		go.SetActive(false);
		C(go, "TreasureLabelBeginPosition");
		// The label rises from the begin position at y 0 to the end position at y 100.
		C(go, "TreasureLabelEndPosition").transform.localPosition = new Vector3(0, 100, 0);
		GameObject t = C(go, "TreasurBox");
		Add<UISprite>(t, "TreasureBoxNotOpen");
		Add<UISprite>(t, "TreasureBoxOpened");
		Add<UISprite>(C(go, "RightArrow"), "Sprite");
		TreasureBox tb = go.AddComponent<TreasureBox>();
		tb.m_prefGetItem = p;
		go.SetActive(true);
		return tb;
	}

	// runs the box until it stops; each popup as "text/icon/frame", its spawn time, the first one's y
	static List<string> Play(TreasureBox tb, int floor)
	{
		List<string> got = new List<string>();
		seen = new List<GetItem>(); at = new List<float>(); ys = new List<float>();
		tb.Begin(floor);
		// Stops when the box is no longer running or after 9 s of loop time, whichever comes
		// first. t moves on by one 60 Hz frame per pass.
		for (float t = 0; tb.IsRunning() && t < 9; t += 1f / 60)
		{
			Host.Frame();
			foreach (GetItem g in tb.GetComponentsInChildren<GetItem>())
				if (!seen.Contains(g))
				{
					seen.Add(g); at.Add(t);
					// A disabled frame sprite is recorded as an empty third field, as the coin and
					// exp popups are.
					got.Add(g.m_labelText.text + "/" + g.m_spriteIcon.spriteName + "/" + (g.m_spriteFrame.enabled ? g.m_spriteFrame.spriteName : ""));
				}
			// seen[0] != null uses Unity's overloaded equality. It turns false once the first
			// popup is destroyed, and y sampling stops there.
			if (seen.Count > 0 && seen[0] != null) ys.Add(seen[0].transform.localPosition.y);
		}
		return got;
	}

	// Item, coins, exp pop out in order 0.8 s apart, each rising and gone; then the box is done
	[Fact]
	public void TreasureBoxPopsRewardsInOrder()
	{
		Scene.Reset();
		TreasureBox tb = Box();
		Assert.Equal(new[] { "鉄くず × 3/GetIcon_MATERIAL/IconFrame0", "100/GetIcon_COIN/", "50/GetIcon_EXP/" }, Play(tb, 1));
		// 0.8 s is 48 frames. The range allows for spawn times that only fall on frame boundaries.
		Assert.InRange(at[1] - at[0], 0.79f, 0.82f);
		Assert.InRange(at[2] - at[1], 0.79f, 0.82f);
		Assert.Equal("Treasure0_0", S(tb.transform, "TreasurBox/TreasureBoxNotOpen").spriteName);
		Assert.False(tb.IsRunning());
		Assert.Equal(0f, S(tb.transform, "TreasurBox/TreasureBoxOpened").alpha);
		// The first popup starts at y 0 and has risen past 90 by its last sampled frame.
		Assert.Equal(0f, ys[0]);
		Assert.InRange(ys[ys.Count - 1], 90f, 100f);
		Assert.All(seen, g => Assert.True(g == null));
	}

	// Equipment and jewel rewards and box colours; a rewardless floor; the arrow by rank
	[Fact]
	public void TreasureBoxRewardKinds()
	{
		Scene.Reset();
		TreasureBox tb = Box();
		// Floor 2 gives equipment and floor 3 a jewel, each box with its own sprite pair.
		Assert.Equal("フレイムブレード(素材) × 1/GetIcon_EQUIP_WEAPON/IconFrame2", Play(tb, 2)[0]);
		Assert.Equal("Treasure1_1", S(tb.transform, "TreasurBox/TreasureBoxOpened").spriteName);
		Assert.Equal(new[] { "ビルダーゼロ × 1/GetIcon_JEWEL/IconFrame4" }, Play(tb, 3));
		Assert.Equal("Treasure2_0", S(tb.transform, "TreasurBox/TreasureBoxNotOpen").spriteName);
		// Floor 4 has no reward, so Begin leaves the box idle.
		tb.Begin(4);
		Assert.False(tb.IsRunning());
		tb.ShowArrow(1);
		Scene.Run(0.05f);
		Assert.Equal(Color.red, S(tb.transform, "RightArrow/Sprite").color);
	}

	static TalkEventTest Talk()
	{
		Scene.Tables();
		Scene.MessageSystem();
		TalkEventTest tt = new GameObject("TalkEventTest").AddComponent<TalkEventTest>();
		// start is set so the event begins once frames run.
		tt.start = true;
		return tt;
	}

	/// <summary>
	/// The first click completes the typed line and the second moves to the next page. 0.45 s lets
	/// that page's change finish.
	/// </summary>
	static void Next()
	{
		Host.Click();
		Host.Frame();
		Host.Click();
		Scene.Run(0.45f);
	}

	// Quest 2 floor 1 plays page by page, sides and names as the table says, then ends
	[Fact]
	public void TalkPlaysPagesToEnd()
	{
		Scene.Reset();
		Talk();
		ImageTalk it = SceneManager.messageSystem.imageTalk;
		Scene.Run(0.2f);
		string s = "ここが忘れられた遺跡か。";
		Assert.True(TalkEvent.isEvent && it.m_goTextWindow.activeSelf);
		Assert.Equal("Chara0_0/Noman", it.m_spriteCharL.spriteName + "/" + it.m_labelName.text);
		// After 0.2 s the line is still typing: at least one character, but not the whole line.
		Assert.InRange(it.m_labelText.text.Length, 1, s.Length - 1);
		Assert.StartsWith(it.m_labelText.text, s);
		Host.Click();
		Host.Frame();
		Assert.Equal(s, it.m_labelText.text);
		Host.Click();
		Scene.Run(0.45f);
		Assert.Equal("Chara1_1/Celis", it.m_spriteCharR.spriteName + "/" + it.m_labelName.text);
		Assert.Equal(0, it.charL);
		Next();
		Assert.Equal("Chara2_0/Lily", it.m_spriteCharR.spriteName + "/" + it.m_labelName.text);
		Assert.Equal(2, it.charR);
		Next();
		// The left character has left the screen, and its index is reset to -1.
		Assert.True(it.screenOutL);
		Assert.Equal(-1, it.charL);
		Assert.Equal("Chara1_2/Celis", it.m_spriteCharR.spriteName + "/" + it.m_labelName.text);
		Next();
		Assert.False(TalkEvent.isEvent || it.m_goTextWindow.activeSelf);
		Assert.True(it.screenOutR);
	}

	// "Lily" maps to 2; a start while an event runs is dropped
	[Fact]
	public void TalkNamesAndBusyStart()
	{
		Scene.Reset();
		TalkEventTest tt = Talk();
		// Quest 1 floor 2 is shown. A new start with floor 1 comes while that event runs, and
		// TalkEvent.floor staying 2 shows it was ignored.
		tt.questNum = 1;
		tt.floorNum = 2;
		Scene.Run(0.1f);
		ImageTalk it = SceneManager.messageSystem.imageTalk;
		Assert.Equal("Chara2_1/Lily", it.m_spriteCharL.spriteName + "/" + it.m_labelName.text);
		tt.floorNum = 1;
		tt.start = true;
		Scene.Run(0.1f);
		Assert.Equal(2, TalkEvent.floor);
		Next();
		Assert.False(TalkEvent.isEvent);
	}

	static DebugEnemyCheck Check()
	{
		Scene.Tables();
		GameObject go = new GameObject("EnemyCheck");
		go.SetActive(false);
		DebugEnemyCheck d = go.AddComponent<DebugEnemyCheck>();
		d.spriteAnim = Add<UISpriteAnimation>(go, "Enemy");
		// Each public UILabel field gets a child named after the field, so Row can read
		// labelSkillName1 and the others by reflection.
		foreach (var f in typeof(DebugEnemyCheck).GetFields())
			if (f.FieldType == typeof(UILabel)) f.SetValue(d, Add<UILabel>(go, f.Name));
		go.SetActive(true);
		Host.Frame();
		return d;
	}

	static string Row(DebugEnemyCheck d, int n)
	{
		string s = "";
		foreach (string k in new[] { "Name", "Param", "Damage" })
			s += ((UILabel)typeof(DebugEnemyCheck).GetField("labelSkill" + k + n).GetValue(d)).text + "|";
		return s;
	}

	// Enemy 1's name, stats and actions 1, 2, 5 with kind, hits, target, element, damage or heal
	[Fact]
	public void EnemyCheckShowsEnemyOne()
	{
		Scene.Reset();
		DebugEnemyCheck d = Check();
		Assert.Equal("スライム", d.labelName.text);
		Assert.Equal("Enemy_01_", d.spriteAnim.namePrefix);
		Assert.Equal("\n\n100\n20\n5\n10\n0\n0\n0\n10\n", d.labelParam.text);
		Assert.Equal("体当たり|\n威力：100（攻击，1回，单体，无属性）|\n\n样本伤害：\u300020|", Row(d, 1));
		Assert.Equal("火の息|\n威力：120（攻击，1回，全体，火属性）|\n\n样本伤害：\u300014|", Row(d, 2));
		Assert.Equal("再生|\n比例：25（恢复，1回，自己，无属性）|\n\n恢复值：25|", Row(d, 3));
	}

	// Prev from 1 wraps to the last enemy, next past it to 1; drain, ratio and empty slots
	[Fact]
	public void EnemyCheckWrapsAround()
	{
		Scene.Reset();
		DebugEnemyCheck d = Check();
		// SendMessage calls the handler by name, the way a button would. The next frame lets the
		// labels refresh.
		d.gameObject.SendMessage("prevEnemy");
		Host.Frame();
		Assert.Equal("ドラゴン", d.labelName.text);
		Assert.Equal("引き裂く|\n威力：150（攻击，1回，单体，无属性）|\n\n样本伤害：\u3000120|", Row(d, 1));
		Assert.Equal("吸血|\n威力：80（吸收，1回，单体，暗属性）|\n\n样本伤害：\u30000|", Row(d, 2));
		Assert.Equal("竜の咆哮|\n比例：50（比例，1回，全体，无属性）||", Row(d, 3));
		d.gameObject.SendMessage("nextEnemy");
		Host.Frame();
		Assert.Equal("スライム", d.labelName.text);
		d.gameObject.SendMessage("nextEnemy");
		Host.Frame();
		Assert.Equal("噛みつき|\n威力：90（攻击，2回，单体，无属性）|\n\n样本伤害：\u300013|", Row(d, 1));
		// Slot 2 must be empty, and slot 3 must hold nothing after its first three characters.
		Assert.Equal("|||", Row(d, 2) + Row(d, 3).Substring(3));
	}

	/// <summary>
	/// A mono 44.1 kHz clip of s seconds, so 10 s gives 441000 samples.
	/// </summary>
	static AudioClip Clip(string n, float s) => AudioClip.Create(n, (int)(s * 44100), 1, 44100, false, false);

	static SoundManager Sound()
	{
		GameObject go = new GameObject("SoundManager");
		go.tag = "SoundManager";
		go.SetActive(false);
		SoundManager sm = go.AddComponent<SoundManager>();
		// BGM 0 loops from 2 s to 5 s of a 10 s clip. BGM 1 is a 3 s clip with no loop.
		sm._BGM = new[] {
			new SoundManager.BGMData { _BGM = Clip("bgm0", 10), _bLoop = true, _fLoopStartTime = 2, _fLoopEndTime = 5 },
			new SoundManager.BGMData { _BGM = Clip("bgm1", 3) } };
		sm.SE = new[] { Clip("se0", 1), Clip("se1", 1) };
		sm.Voice = new[] { Clip("v0", 1) };
		go.SetActive(true);
		Host.Frame();
		return sm;
	}

	// A BGM plays at the BGM volume, loops between its points, isn't restarted; another is
	[Fact]
	public void SoundPlaysLoopingBgm()
	{
		Scene.Reset();
		SoundManager sm = Sound();
		// Child 0 is used as the BGM source.
		AudioSource bgm = sm.transform.GetChild(0).GetComponent<AudioSource>();
		sm.PlayBGM(0);
		Assert.True(bgm.isPlaying && bgm.clip == sm._BGM[0]._BGM);
		Scene.Run(2f);
		Assert.Equal(0.8f, bgm.volume);
		// 5.5 s in total passes the 5 s loop end once and wraps back to 2 s, so time is about 2.5
		// s. Asking for the same BGM again leaves it there.
		Scene.Run(3.5f);
		Assert.InRange(bgm.time, 2f, 3f);
		sm.PlayBGM(0);
		Assert.InRange(bgm.time, 2f, 3f);
		// A different BGM starts from 0 and doesn't loop, since its entry leaves _bLoop false.
		sm.PlayBGM(1);
		Assert.True(bgm.isPlaying && bgm.clip == sm._BGM[1]._BGM && !bgm.loop);
		Assert.Equal(0f, bgm.time);
	}

	// SE on a free source at rate × SE volume, dropped when 16 play; voice; mutes; stops; bad index
	[Fact]
	public void SoundSeVoiceMuteStop()
	{
		Scene.Reset();
		SoundManager sm = Sound();
		// Sources in child order: 16 SE sources, then the voice source at index 16.
		AudioSource[] s = sm.GetComponentsInChildren<AudioSource>();
		sm.volume.SE = 0.8f;
		sm.PlaySE(0, 0.5f);
		Assert.True(s[0].isPlaying);
		// 0.4 is the rate 0.5 × the SE volume 0.8.
		Assert.Equal(0.4f, s[0].volume);
		for (int i = 1; i < 16; i++) sm.PlaySE(0, 1);
		Assert.True(s[15].isPlaying);
		// All 16 SE sources are busy with se0, so se1 is dropped.
		sm.PlaySE(1, 1);
		Assert.DoesNotContain(s, a => a.clip == sm.SE[1]);
		sm.PlayVoice(0);
		Assert.True(s[16].isPlaying && s[16].clip == sm.Voice[0]);
		sm.volume.SEMute = sm.volume.VoiceMute = sm.volume.BGMMute = true;
		Host.Frame();
		Assert.All(s, a => Assert.True(a.mute));
		sm.StopSE();
		sm.StopVoice();
		// After the stops, indexes 2, -1 and 2 are out of range for SE, voice and BGM, so nothing
		// starts and no source holds a clip.
		sm.PlaySE(2, 1);
		sm.PlayVoice(-1);
		sm.PlayBGM(2);
		Assert.All(s, a => Assert.True(!a.isPlaying && a.clip == null));
	}

	static DungeonMain Dungeon()
	{
		// DungeonMain sits beside a SceneManager on an object named "Dungeon", the name it is
		// later looked up by.
		GameObject go = new GameObject("Dungeon");
		go.AddComponent<SceneManager>();
		return go.AddComponent<DungeonMain>();
	}

	// DungeonMain registers in the main scene; Hide pools it (Cleanup), Show brings it back
	[Fact]
	public void SceneHidesToPoolAndShowsBack()
	{
		Scene.Reset();
		// GAME_STEP is 1 here. SceneShowHideGuards leaves it at 0.
		Const.GAME_STEP = 1;
		CommonInfoBar bar = Scene.MessageSystem().commonInfoBar;
		DungeonMain dm = Dungeon();
		// The first frame registers the scene and puts it under MainScene.
		Host.Frame();
		Assert.Equal("MainScene", dm.transform.parent.name);
		Assert.Same(dm, SceneManager.GetResidentMainScene("Dungeon"));
		Assert.Same(dm, SceneManager.GetMainSceneComponent<DungeonMain>());
		Assert.True(bar.IsShowDungeonInfo() && bar.IsShowRetire());
		// Hide moves the scene under ScenePool, unregisters it, and turns off the bar's dungeon
		// info and retire parts. Show reverses all of this.
		dm.Hide();
		Assert.Equal("ScenePool", dm.transform.parent.name);
		Assert.Null(SceneManager.GetMainSceneComponent<DungeonMain>());
		Assert.False(bar.IsShowDungeonInfo() || bar.IsShowRetire());
		dm.Show();
		Assert.Same(dm, SceneManager.GetMainSceneComponent<DungeonMain>());
		Assert.True(bar.IsShowDungeonInfo() && bar.IsShowRetire());
	}

	// Hide and Show act only on a registered scene, once each way
	[Fact]
	public void SceneShowHideGuards()
	{
		Scene.Reset();
		CommonInfoBar bar = Scene.MessageSystem().commonInfoBar;
		DungeonMain dm = Dungeon();
		// Before any frame the scene isn't registered, so Hide does nothing and the parent stays
		// null.
		dm.Hide();
		Assert.Null(dm.transform.parent);
		Host.Frame();
		bar.HideDungeonInfo();
		// Show on a scene that isn't hidden leaves the bar's info off as it was set by hand.
		dm.Show();
		Assert.False(bar.IsShowDungeonInfo());
		dm.Hide();
		bar.ShowDungeonInfo();
		// A second Hide in a row does nothing, so the info shown by hand stays on.
		dm.Hide();
		Assert.True(bar.IsShowDungeonInfo());
		Assert.Null(SceneManager.GetResidentMainScene("Title"));
	}
}
