// Stand-in for the game's Google Play billing listener (a plug-in event listener): a plain class that answers at once.
// With nothing set by a test it answers unpaid: billing unsupported, no products, no purchases.
using System;
using System.Collections.Generic;

public class InfectionGoogleIABEventListener
{
	private static InfectionGoogleIABEventListener _instance = null;

	public static InfectionGoogleIABEventListener Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new InfectionGoogleIABEventListener();
			}
			return _instance;
		}
	}

	// ストア側(テストだけが設定する)
	private bool m_bStoreBillingSupported = false;
	private List<GoogleSkuInfo> m_storeSkuList = new List<GoogleSkuInfo>();

	// 問い合わせ結果
	private bool m_bInit = false;
	private List<GoogleSkuInfo> m_skuList = new List<GoogleSkuInfo>();
	private List<GooglePurchase> m_purchaseList = new List<GooglePurchase>();
	private bool m_bAddSuccess = false;

	// 処理中か(スタンドインは即座に応答するので常に false)
	public bool IsRunning()
	{
		return false;
	}

	// 決済サービスに接続
	public void Init()
	{
		m_bInit = true;
	}

	// 端末が決済に対応しているか(接続後のみ)
	public bool IsBillingSupported()
	{
		return m_bInit && m_bStoreBillingSupported;
	}

	// 商品情報を問い合わせる
	public void queryInventory()
	{
		m_skuList = new List<GoogleSkuInfo>(m_storeSkuList);
	}

	// 問い合わせた i 番目の商品(無ければ null)
	public GoogleSkuInfo GetSkusInfo(int i)
	{
		if (i >= 0 && i < m_skuList.Count)
		{
			return m_skuList[i];
		}
		return null;
	}

	// 未消費の購入(毎回同じリストを返すので、呼び出し側の RemoveAt が効く)
	public List<GooglePurchase> GetPurchases()
	{
		return m_purchaseList;
	}

	// 商品IDの番号(Const.STORE_PRODUCT_ID の添字、無ければ -1)
	public int GetSkusID(string productId)
	{
		return Array.IndexOf(Const.STORE_PRODUCT_ID, productId);
	}

	// 購入を消費する(成功すると IsAddSuccess が true)
	public void AddCrystal(int index)
	{
		m_bAddSuccess = true;
	}

	public bool IsAddSuccess()
	{
		return m_bAddSuccess;
	}

	public void ResetSuccessFlag()
	{
		m_bAddSuccess = false;
	}

	// For tests only: only a test's own call uses these; no start, setting, file or data sets them.
	public void SetBillingSupported(bool bSupported)
	{
		m_bStoreBillingSupported = bSupported;
	}

	// For tests only (see above): the products the store will list.
	public void SetSkus(List<GoogleSkuInfo> skus)
	{
		m_storeSkuList = new List<GoogleSkuInfo>(skus);
	}

	// For tests only (see above): a purchase not yet consumed.
	public void AddPurchase(GooglePurchase purchase)
	{
		m_purchaseList.Add(purchase);
	}
}
