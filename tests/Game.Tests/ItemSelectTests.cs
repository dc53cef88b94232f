/*
 * Builds an item selection view around a hand-made cell prefab and drives it through single picks,
 * multi picks with a count chooser, the OK button and the back key. The View helper wires the
 * prefab's named children and the list's panel and grid into the view, then begins it and runs
 * frames until it is open. Cells are added from equipment, items and crystal data and picked with
 * SelectItem; the chooser and buttons are worked with SendMessage, and Host.Frame or Scene.Run
 * lets the view react. Closing is checked after a further 0.3 seconds of frames.
 */
using UnityEngine;
using Xunit;

public class ItemSelectTests
{
	static ItemSelectView View(bool multi, bool autoClose = true)
	{
		Scene.Reset();
		Scene.Tables();
		// Back-home is shown first so the tests can check that the view hides it while open and
		// brings it back on close.
		Scene.MessageSystem().commonInfoBar.ShowBackHome();
		GameObject c = Host.NewPrefab("Cell");
		// Each child gets the name the cell looks it up by, including Price/PriceLabel below.
		foreach (string n in "Label-ItemName Label-Param Label-Attribute Label-Equiped".Split(' ')) Scene.Child(c, n).AddComponent<UILabel>();
		foreach (string n in "Background CoinWindow KakinBackground".Split(' ')) Scene.Child(c, n).AddComponent<UISprite>();
		Scene.Child(Scene.Child(c, "Price"), "PriceLabel").AddComponent<UILabel>();
		Scene.Child(c, "NewIcon");
		// Eight icon images, IconImg0 to 7, and five frames, IconFrameImg0 to 4.
		for (int i = 0; i < 8; i++) { Scene.Child(c, "IconImg" + i); if (i < 5) Scene.Child(c, "IconFrameImg" + i); }
		c.AddComponent<ItemSelectViewCell>();
		// The view is loaded with no parent; its item list then gets the panel components and a
		// grid, and the hand-made cell becomes the prefab for every row added.
		ItemSelectView v = Scene.Load<ItemSelectView>(null, "ItemSelectView");
		GameObject l = v.m_goItemList;
		l.AddComponent<UIPanel>();
		l.AddComponent<SpringPanel>();
		v.m_gridItemList = Scene.Child(l, "Grid").AddComponent<UIGrid>();
		v.m_prefabItemListViewCell = c;
		Scene.Child(v.gameObject, "Label-Caption").AddComponent<UILabel>();
		// One frame runs before Begin, and 0.3 s of frames after it leave the view running when
		// the helper returns.
		Host.Frame();
		v.Begin("List", multi, autoClose);
		Scene.Run(0.3f);
		return v;
	}

	static Transform T(ItemSelectViewCell c, string n) { return c.transform.FindChild(n); }
	/// <summary>
	/// Takes a child path, so "Price/PriceLabel" goes through FindChild's slash-separated lookup.
	/// </summary>
	static string L(ItemSelectViewCell c, string n) { return T(c, n).GetComponent<UILabel>().text; }
	static bool On(ItemSelectViewCell c, string n) { return T(c, n).gameObject.activeSelf; }
	/// <summary>
	/// Sends each message name in order, with no frame between them.
	/// </summary>
	static void Press(ItemSelectView v, params string[] s) { foreach (string m in s) v.gameObject.SendMessage(m); }

	// Cells of every kind show their text; a single pick closes the view and is returned
	[Fact]
	public void SinglePickListsCellsAndReturnsPick()
	{
		ItemSelectView v = View(false);
		Assert.True(v.IsRunning());
		// Begin hides back-home while the view is open.
		Assert.False(SceneManager.messageSystem.commonInfoBar.IsShowBackHome());
		Assert.Equal("List", GameObject.Find("Label-Caption").GetComponent<UILabel>().text);
		// Five cells, one for each add form: an owned equipment, an equipment row, an owned item,
		// an item row and a crystal row.
		ItemSelectViewCell a = v.AddEquipInv(new EquipInv(4), true, true);
		ItemSelectViewCell b = v.AddEquipInv(Equip.ID(1), true);
		ItemSelectViewCell c = v.AddItemInv(new ItemInv(4), true, true);
		ItemSelectViewCell d = v.AddItemInv(Item.ID(5));
		ItemSelectViewCell e = v.AddItem(new ItemSelectViewCellData(0));
		Assert.Equal(5, v.GetItemCount());
		Assert.Equal(new EquipInv(4).name, L(a, "Label-ItemName"));
		// Each stat text is followed by a space, including the last.
		Assert.Equal("ATK+3 DEF+3 ", L(a, "Label-Param"));
		Assert.Equal("闇+10 ", L(a, "Label-Attribute"));
		Assert.Equal("400", L(a, "Price/PriceLabel"));
		// Icon slots are switched on per cell: this equipment shows IconImg2 and frame 3, but not
		// IconImg1.
		Assert.True(On(a, "IconImg2") && On(a, "IconFrameImg3") && !On(a, "IconImg1"));
		Assert.Equal("ショートソード", L(b, "Label-ItemName"));
		Assert.Equal("ATK+5 ", L(b, "Label-Param"));
		Assert.Equal("100", L(b, "Price/PriceLabel"));
		Assert.Equal("奇妙な茸", L(c, "Label-ItemName"));
		Assert.Equal("HP+5 ATK-3 ", L(c, "Label-Param"));
		Assert.Equal("60", L(c, "Price/PriceLabel"));
		Assert.True(On(c, "IconImg5") && On(c, "IconFrameImg3"));
		Assert.Equal("光+4 ", L(d, "Label-Attribute"));
		// The item row added without flags hides its price and coin window and lowers its
		// attribute label to y -6.
		Assert.Equal(-6f, T(d, "Label-Attribute").localPosition.y);
		Assert.False(On(d, "Price") || On(d, "CoinWindow"));
		// The crystal cell takes its name, price and count from row 0 of CRYSTAL_LABEL_ITEM and
		// shows the paid background with no icon.
		Assert.Equal(Const.CRYSTAL_LABEL_ITEM[0, 0], L(e, "Label-ItemName"));
		Assert.Equal(Const.CRYSTAL_LABEL_ITEM[0, 2], L(e, "Price/PriceLabel"));
		Assert.Equal("×" + Const.CRYSTAL_LABEL_ITEM[0, 3], L(e, "Label-Attribute"));
		Assert.True(T(e, "KakinBackground").GetComponent<UISprite>().enabled);
		Assert.False(T(e, "Background").GetComponent<UISprite>().enabled || On(e, "IconImg0"));
		// The pick is taken before closing; GetSelectedItem returns that same instance, and index
		// 1 gives null because a single pick holds one item.
		ItemSelectViewCellData pick = c.itemData;
		c.SelectItem();
		Scene.Run(0.3f);
		Assert.False(v.IsRunning());
		Assert.Same(pick, v.GetSelectedItem());
		Assert.Null(v.GetSelectedItem(1));
		// Closing the view restores back-home.
		Assert.True(SceneManager.messageSystem.commonInfoBar.IsShowBackHome());
	}

	// Multi-pick, OK button, count chooser, coin-over cell, unpick, OK press
	[Fact]
	public void MultiPickCountChooserAndOK()
	{
		ItemSelectView v = View(true);
		v.SetOKButtonLabel("OK");
		ItemSelectViewCell a = v.AddEquipInv(Equip.ID(1), true);
		ItemSelectViewCell b = v.AddItemInv(new ItemInv(4));
		ItemSelectViewCell c = v.AddItemInv(Item.ID(1), true);
		// b holds 5, so picking it opens the count chooser; c is marked as costing more coins than
		// the player has.
		b.SetItemNum(5);
		c.SetCoinOver();
		Host.Frame();
		Assert.False(v.m_goOKButton.activeSelf);
		// -1 means nothing is picked; picking the coin-over cell leaves it at -1 and turns its
		// price red.
		Assert.Equal(-1, v.SelectedItemCount());
		c.SelectItem();
		Assert.Equal(-1, v.SelectedItemCount());
		Assert.Equal("[FF0000]10", L(c, "Price/PriceLabel"));
		// Picking a lights its background and, after a frame, shows the OK button.
		a.SelectItem();
		Host.Frame();
		Assert.True(v.m_goOKButton.activeSelf && v.IsRunning());
		Assert.Equal("ItemBassOn", T(a, "Background").GetComponent<UISprite>().spriteName);
		// Picking b hides the list behind the count chooser, captioned with the item name.
		b.SelectItem();
		Assert.False(v.m_goItemList.activeSelf);
		Assert.Equal("奇妙な茸", v.m_labelNumSelectCaption.text);
		// Holding count-up for half a second of frames is expected to reach 2 of 5.
		Press(v, "OnSelectCountUpPress");
		Scene.Run(0.5f);
		Assert.Contains("2[-]/5", v.m_labelNumSelectNum.text);
		Press(v, "OnSelectCountUpRelease", "OnSelectCountMax");
		Assert.Contains("5[-]/5", v.m_labelNumSelectNum.text);
		// The count stays at 5 when raised past the max, and count-down at 0 stays at 0.
		Press(v, "OnSelectCountUpPress", "OnSelectCountUpRelease");
		Assert.Contains("5[-]/5", v.m_labelNumSelectNum.text);
		Press(v, "OnSelectCountClear", "OnSelectCountDownPress", "OnSelectCountDownRelease");
		Assert.Contains("0[-]/5", v.m_labelNumSelectNum.text);
		// Starting from 0, three ups and one down give 2; OK saves it, the name then shows 5 held
		// with 3 left, and the list returns with a and b picked.
		Press(v, "OnSelectCountUpPress", "OnSelectCountUpRelease", "OnSelectCountUpPress", "OnSelectCountUpRelease", "OnSelectCountUpPress", "OnSelectCountUpRelease", "OnSelectCountDownPress", "OnSelectCountDownRelease", "OnSelectCountOK");
		Assert.Equal("奇妙な茸 × 5(3)", L(b, "Label-ItemName"));
		Assert.Equal(2, b.itemData.m_iSelectCount);
		Assert.Equal(2, v.SelectedItemCount());
		Assert.True(v.m_goItemList.activeSelf);
		// Reopening b starts from the saved 2, and NO drops the unsaved change.
		b.SelectItem();
		Assert.Contains("2[-]/5", v.m_labelNumSelectNum.text);
		Press(v, "OnSelectCountUpPress", "OnSelectCountUpRelease", "OnSelectCountNO");
		Assert.Equal(2, b.selectCount);
		// Picking a again unpicks it and dims its background.
		a.SelectItem();
		Assert.Equal(1, v.SelectedItemCount());
		Assert.Equal("ItemBass", T(a, "Background").GetComponent<UISprite>().spriteName);
		// OK records the click, and with autoClose the view closes and returns b's data.
		Press(v, "OnOKButton");
		Assert.True(v.IsOKButtonClicked());
		Scene.Run(0.3f);
		Assert.False(v.IsRunning());
		Assert.Same(b.itemData, v.GetSelectedItem());
	}

	// A view begun without auto-close stays open on OK, keeping the pick
	[Fact]
	public void OKWithoutAutoCloseKeepsViewOpen()
	{
		ItemSelectView v = View(true, false);
		v.SetOKButtonLabel("OK");
		// AddEquipInv returns the new cell, so it can be picked at once.
		v.AddEquipInv(Equip.ID(1)).SelectItem();
		Press(v, "OnOKButton");
		Scene.Run(0.3f);
		// Without autoClose the OK click is recorded, but the view stays open and keeps its pick.
		Assert.True(v.IsOKButtonClicked() && v.IsRunning());
		Assert.Equal(1, v.SelectedItemCount());
	}

	// The back key closes the count chooser first, then the view, leaving no pick
	[Fact]
	public void BackKeyClosesChooserThenView()
	{
		ItemSelectView v = View(true);
		ItemSelectViewCell a = v.AddEquipInv(Equip.ID(1));
		ItemSelectViewCell b = v.AddItemInv(new ItemInv(2));
		b.SetItemNum(5);
		// a is picked and b's chooser is open when Escape is first pressed.
		a.SelectItem();
		b.SelectItem();
		// The first Escape only closes the chooser: the list returns and b adds no pick.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(v.m_goItemList.activeSelf && v.IsRunning());
		Assert.Equal(1, v.SelectedItemCount());
		// The second Escape clears every pick and closes the view over the next 0.3 s.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(-1, v.SelectedItemCount());
		Assert.Null(v.GetSelectedItem());
		Scene.Run(0.3f);
		Assert.False(v.IsRunning());
	}
}
