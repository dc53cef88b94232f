// Stand-in for the Google Play billing plug-in's GoogleSkuInfo: one product as the store lists it.
public class GoogleSkuInfo
{
	public string title;		// 例: "綺羅星 (Infection)" (アプリ名が付く)
	public string description;
	public string price;
}
