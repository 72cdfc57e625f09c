// Stand-in for the billing service (in-app purchases): every purchase answers unpaid unless a test has asked for the next one to pay.
using System;

public class StorePurchase
{
	public string orderId;
	public string productId;
	public long purchaseTime;
	public string purchaseToken;
	public string signature;
	public string originalJson;
}

public static class Store
{
	static bool s_PayNext;
	static int s_OrderCount;

	/// <summary>
	/// For tests only: the next purchase is paid.
	/// </summary>
	public static void PayNextPurchase()
	{
		s_PayNext = true;
	}

	/// <summary>
	/// Answers with the paid purchase, or with null when it is not paid.
	/// </summary>
	public static void Purchase(string productId, Action<StorePurchase> callback)
	{
		if (!s_PayNext)
		{
			callback(null);
			return;
		}
		s_PayNext = false;
		s_OrderCount++;

		StorePurchase purchase = new StorePurchase();
		purchase.orderId = "standin." + s_OrderCount;
		purchase.productId = productId;
		purchase.purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		purchase.purchaseToken = "token." + s_OrderCount;
		purchase.signature = string.Empty;
		purchase.originalJson = "{\"orderId\":\"" + purchase.orderId + "\",\"productId\":\"" + productId + "\"}";
		callback(purchase);
	}
}
