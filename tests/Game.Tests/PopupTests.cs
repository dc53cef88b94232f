using UnityEngine;
using Xunit;

public class PopupTests
{
	// The coin refreshes the bar as it appears, rises and is gone after 0.5 s
	[Fact]
	public void CoinRefreshesBarRisesAndGoes()
	{
		Scene.Reset();
		Scene.Tables();
		CommonInfoBar bar = Scene.MessageSystem().commonInfoBar;
		Host.Frame();
		bar.SetAutoRefreshOff();
		Player.instance.coin = 1500;
		Host.Frame();
		Assert.Equal("0", bar.m_labelCoinNum.text);
		GameObject go = new GameObject("Coin");
		go.AddComponent<UISprite>();
		CoinMove coin = go.AddComponent<CoinMove>();
		Scene.Run(0.25f);
		Assert.Equal("1,500", bar.m_labelCoinNum.text);
		Assert.InRange(go.transform.localPosition.y, 30f, 50f);
		Scene.Run(0.2f);
		Assert.True(coin != null);
		Scene.Run(0.1f);
		Assert.True(coin == null && go == null);
	}

	// The crystal popup shows "+ 3", rises 100 and is gone when its 0.8 s move ends
	[Fact]
	public void CrystalShowsCountRisesAndGoes()
	{
		Scene.Reset();
		GetCrystal gc = Scene.Load<GetCrystal>(null, "GetCrystal");
		gc.SetCount(3);
		Assert.Equal("+ 3", gc.m_labelCrystalCount.text);
		Scene.Run(0.4f);
		Assert.InRange(gc.transform.localPosition.y, 1f, 100f);
		Scene.Run(0.35f);
		Assert.True(gc != null);
		Scene.Run(0.1f);
		Assert.True(gc == null);
	}
}
