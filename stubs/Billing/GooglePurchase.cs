// Stand-in for the Google Play billing plug-in's GooglePurchase: one purchase receipt.
public class GooglePurchase
{
	public enum GooglePurchaseState
	{
		Purchased,
		Canceled,
		Refunded,
	}

	public string productId;
	public GooglePurchaseState purchaseState;
}
