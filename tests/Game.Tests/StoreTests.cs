/*
 * Sets up the billing listener singleton with a supported flag, three products and some purchases,
 * then builds the loading scene. The purchases are then handled before Title loads. Start runs
 * this setup after Scene.Reset. Unpaid puts the listener and the global crystal label table back,
 * so later tests start with nothing paid. RM reads the money amount from the bar's label.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class StoreTests
{
	static InfectionGoogleIABEventListener Iab
	{
		get { return InfectionGoogleIABEventListener.Instance; }
	}

	static CommonInfoBar Start(bool bSupported, params string[] ids)
	{
		Scene.Reset();
		Iab.SetBillingSupported(bSupported);
		List<GoogleSkuInfo> skus = new List<GoogleSkuInfo>();
		// No products are listed when billing is unsupported.
		for (int i = 0; bSupported && i < 3; ++i)
			skus.Add(new GoogleSkuInfo { title = "C" + i + "(Infection)", description = "D" + i, price = "P" + i });
		Iab.SetSkus(skus);
		foreach (string id in ids)
			Iab.AddPurchase(new GooglePurchase { productId = id, purchaseState = id == "crystal_10" ? GooglePurchase.GooglePurchaseState.Canceled : GooglePurchase.GooglePurchaseState.Purchased });
		StartScene.BuildLoadingScene();
		StartScene.BuildSubScene();
		return Scene.MessageSystem().commonInfoBar;
	}

	static void Unpaid(string[,] labels)
	{
		Iab.SetBillingSupported(false);
		Iab.SetSkus(new List<GoogleSkuInfo>());
		Iab.GetPurchases().Clear();
		Const.CRYSTAL_LABEL_ITEM = labels;
	}

	static int RM(CommonInfoBar bar)
	{
		return int.Parse(bar.m_labelRMCount.text.Trim('　', '元'), NumberStyles.AllowThousands);
	}

	// Store labels from the products, each purchase adds its money and crystals, then Title
	[Fact]
	public void PurchasesAddMoneyAndCrystalsThenTitle()
	{
		// The label table is global, so it is copied first and put back in finally.
		string[,] old = (string[,])Const.CRYSTAL_LABEL_ITEM.Clone();
		try
		{
			CommonInfoBar bar = Start(true, "crystal_50", "crystal_100");
			// Adding 0 fills the money label so a baseline can be parsed before the purchases are
			// applied.
			Player.instance.AddRMCount(0);
			int rm = RM(bar);
			Scene.Run(3.1f);
			for (int i = 0; i < 3; ++i)
			{
				Assert.Equal("C" + i, Const.CRYSTAL_LABEL_ITEM[i, 0]);
				Assert.Equal("D" + i, Const.CRYSTAL_LABEL_ITEM[i, 1]);
				Assert.Equal("P" + i, Const.CRYSTAL_LABEL_ITEM[i, 2]);
				Assert.Equal(old[i, 3], Const.CRYSTAL_LABEL_ITEM[i, 3]);
			}
			Assert.Equal(rm + 480 + 900, RM(bar));
			Assert.Equal(50 + 100, Player.instance.exCoin);
			// Handled purchases are removed, and the success flag is cleared afterwards.
			Assert.Empty(Iab.GetPurchases());
			Assert.False(Iab.IsAddSuccess());
			Assert.Equal("Title", Application.loadedLevelName);
		}
		finally { Unpaid(old); }
	}

	// Unknown or unpurchased products are dropped; an untouched stand-in changes nothing
	[Fact]
	public void StoreAddsNothingWithoutAKnownPurchase()
	{
		string[,] old = (string[,])Const.CRYSTAL_LABEL_ITEM.Clone();
		try
		{
			CommonInfoBar bar = Start(true, "crystal_x", "crystal_10");
			Scene.Run(3.1f);
			Assert.Equal("C0", Const.CRYSTAL_LABEL_ITEM[0, 0]);
			Assert.Empty(Iab.GetPurchases());
			// Without a valid purchase the money label is never filled.
			Assert.Equal("", bar.m_labelRMCount.text);
			Assert.Equal(0, Player.instance.exCoin);
			Assert.Equal("Title", Application.loadedLevelName);
			Unpaid(old);
			// Unpaid stored old itself into Const, so old is cloned. Any change the unsupported
			// run made to the table would now show as a mismatch.
			old = (string[,])old.Clone();
			bar = Start(false);
			Scene.Run(3.1f);
			Assert.Equal(old, Const.CRYSTAL_LABEL_ITEM);
			Assert.Equal("", bar.m_labelRMCount.text);
			Assert.Equal(0, Player.instance.exCoin);
			Assert.Equal("Title", Application.loadedLevelName);
		}
		finally { Unpaid(old); }
	}
}
