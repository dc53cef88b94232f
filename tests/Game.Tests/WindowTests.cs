/*
 * Drives the message system's common window and a loaded ClassChangeWindow by sending button
 * handler names and stepping frames. Opening takes about 0.35 s, and closing takes about 0.35 s
 * more after a choice. A choice sets the result and clears isRunning at once, while the window
 * stays open until its shrink ends. Cls sets the character's class only for the
 * SetClassCangeCharacter call and then zeroes it, so the offers depend on the class at setup.
 */
using UnityEngine;
using Xunit;

public class WindowTests
{
	static CommonMessageWindow Win()
	{
		Scene.Reset();
		CommonMessageWindow w = Scene.MessageSystem().commonMessageWindow;
		Host.Frame();
		return w;
	}

	/// <summary>
	/// SendMessage calls the named handler on any component of the object, as a button press would.
	/// </summary>
	static void Press(Component c, string s) { c.gameObject.SendMessage(s); }

	// Yes/No window opens, Yes sets the result and closes after the shrink
	[Fact]
	public void MessageWindowYesClosesWindow()
	{
		CommonMessageWindow w = Win();
		w.SetSelectTypeYesNo();
		w.SetMessage("Go?");
		w.BeginMessageWindow();
		Scene.Run(0.35f);
		Assert.True(w.IsMessageWindowOpend() && w.isRunning && w.IsSelectResultIGNORE());
		Assert.Equal("Go?", w.m_goMessWindow.GetComponentInChildren<UILabel>().text);
		Press(w, "OnYesButton");
		Assert.True(w.IsSelectResultYES());
		Assert.False(w.isRunning);
		Assert.True(w.IsMessageWindowOpend());
		Scene.Run(0.35f);
		Assert.False(w.IsMessageWindowOpend());
		// A closed window has scale zero.
		Assert.Equal(Vector3.zero, w.m_goWindow.transform.localScale);
	}

	// Other layout's button and presses after close change nothing; OK and no-button layouts
	[Fact]
	public void MessageWindowLayoutsAndIgnoredPresses()
	{
		CommonMessageWindow w = Win();
		w.SetSelectTypeYesNo("Y", "N");
		w.BeginMessageWindow();
		// The OK press is ignored in the Yes/No layout. The No press then ends the run, so the
		// later Yes is ignored.
		Press(w, "OnOKButton");
		Assert.True(w.isRunning && w.IsSelectResultIGNORE());
		Press(w, "OnNoButton");
		Press(w, "OnYesButton");
		Assert.True(w.IsSelectResultNO());
		Assert.Equal("N", w.m_goNoButton.GetComponentInChildren<UILabel>().text);
		// The OK layout moves the Yes button to the OK point's position, relabels it and hides No.
		w.m_goOKPoint.transform.localPosition = new Vector3(0, -100, 0);
		w.SetSelectTypeOK("Go");
		w.BeginMessageWindow();
		Assert.True(w.IsSelectResultIGNORE() && w.IsSelectTypeOK());
		Assert.Equal(-100f, w.m_goYesButton.transform.localPosition.y);
		Assert.Equal("Go", w.m_goYesButton.GetComponentInChildren<UILabel>().text);
		Assert.False(w.m_goNoButton.activeSelf);
		// In the OK layout the Yes handler is ignored and only the OK handler ends the run.
		Press(w, "OnYesButton");
		Assert.True(w.isRunning);
		Press(w, "OnOKButton");
		Assert.True(w.IsSelectResultOK() && !w.isRunning);
		w.SetSelectTypeNon();
		w.BeginMessageWindow();
		Assert.False(w.m_goYesButton.activeSelf || w.m_goNoButton.activeSelf);
		// With no buttons the label sits at y 0 and an OK press is not taken.
		Assert.Equal(0f, w.m_goMessWindow.GetComponentInChildren<UILabel>().transform.localPosition.y);
		Press(w, "OnOKButton");
		Assert.True(w.isRunning && w.IsSelectTypeIGNORE());
	}

	static ClassChangeWindow Cls(int cls)
	{
		Scene.Reset();
		ClassChangeWindow w = Scene.Load<ClassChangeWindow>(null, "ClassChange");
		Host.Frame();
		Player.instance.characters[1].classType = cls;
		w.SetClassCangeCharacter(1);
		Player.instance.characters[1].classType = 0;
		w.BeginMessageWindow();
		return w;
	}

	/// <summary>
	/// The two offers must be rows a and a+1 of character 1's class info, and the info line must
	/// end with the name in row cur.
	/// </summary>
	static void Offers(ClassChangeWindow w, int a, int cur)
	{
		string[,,] s = Const.CLASS_SKILL_INFO;
		Assert.Equal(s[1, a, 0], w.m_labelClassATitle.text);
		Assert.Equal(s[1, a, 0], w.m_labelClassAButton.text);
		Assert.Equal(s[1, a, 1], w.m_labelClassAInfo.text);
		Assert.Equal(s[1, a + 1, 0], w.m_labelClassBTitle.text);
		Assert.Equal(s[1, a + 1, 0], w.m_labelClassBButton.text);
		Assert.Equal(s[1, a + 1, 1], w.m_labelClassBInfo.text);
		Assert.EndsWith(s[1, cur, 0], w.m_labelInfo.text);
		Assert.StartsWith("Celis", w.m_labelTitle.text);
	}

	// Class 0 is offered classes 1 and 2; B sets the result and closes
	[Fact]
	public void ClassChangeOffersFirstClassesAndPicksB()
	{
		ClassChangeWindow w = Cls(0);
		// Class 0 gets rows 1 and 2.
		Offers(w, 1, 0);
		Scene.Run(0.35f);
		Assert.True(w.IsMessageWindowOpend() && w.IsSelectResultIGNORE());
		w.gameObject.SendMessage("OnClassBButton");
		Assert.True(w.IsSelectResultClassB());
		Assert.False(w.isRunning);
		Scene.Run(0.35f);
		Assert.False(w.IsMessageWindowOpend());
	}

	// Class 2 (rank 1) is offered 3 and 4; A picks, a press after close changes nothing
	[Fact]
	public void ClassChangeSecondRankAndLatePress()
	{
		ClassChangeWindow w = Cls(2);
		// Class 2 gets rows 3 and 4.
		Offers(w, 3, 2);
		w.gameObject.SendMessage("OnClassAButton");
		// The choice of A already ended the run, so this B press is ignored.
		w.gameObject.SendMessage("OnClassBButton");
		Assert.True(w.IsSelectResultClassA() && !w.isRunning);
	}
}
