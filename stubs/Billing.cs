// Stand-in for Android Native's in-app billing (AndroidInAppPurchaseManager, its results and the
// billing example's GameDataExample): connects, retrieves the added products and answers a purchase on
// a later frame. A purchase is unpaid unless a test's own call has set Paying; nothing in the player
// sets it. A paid purchase is owned until it is consumed.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

public class BillingResult
{
	internal BillingResult(bool success, string sku)
	{
		IsSuccess = success;
		if (sku != null) Purchase = new GooglePurchaseTemplate { SKU = sku };
	}

	public bool IsSuccess { get; private set; }
	public GooglePurchaseTemplate Purchase { get; private set; }
}

public class GooglePurchaseTemplate
{
	public string SKU { get; internal set; }
}

public class GoogleProductTemplate
{
	public string SKU { get; internal set; }
}

public class AndroidInventory
{
	internal List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	internal readonly HashSet<string> owned = new HashSet<string>();
	public IEnumerable<GoogleProductTemplate> Products { get { return products; } }
	public bool IsProductPurchased(string sku) { return owned.Contains(sku); }
}

public class AndroidInAppPurchaseManager
{
	public static bool Paying;
	readonly List<string> added = new List<string>();

	public static AndroidInAppPurchaseManager Client { get; private set; } = new AndroidInAppPurchaseManager();
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public AndroidInventory Inventory { get; } = new AndroidInventory();

	internal static void Reset()
	{
		Client = new AndroidInAppPurchaseManager();
		Paying = false;
		ActionProductPurchased = ActionProductConsumed = ActionBillingSetupFinished = ActionRetrieveProducsFinished = null;
	}

	public void AddProduct(string sku) { added.Add(sku); }
	/// <summary>
	/// Setup always succeeds here, whereas the real connect can fail.
	/// </summary>
	public void Connect() { Host.Later(() => Raise(ActionBillingSetupFinished, new BillingResult(true, null))); }

	public void RetrieveProducDetails()
	{
		Host.Later(() =>
		{
			Inventory.products = added.Select(sku => new GoogleProductTemplate { SKU = sku }).ToList();
			Raise(ActionRetrieveProducsFinished, new BillingResult(true, null));
		});
	}

	/// <summary>
	/// Every purchase answers on a later frame with no store dialog, paid only if Paying was set;
	/// the real client opens Google Play's purchase flow instead.
	/// </summary>
	public void Purchase(string sku)
	{
		bool paid = Paying;
		Console.WriteLine("[store] buy " + sku + (paid ? ": paid" : ": not paid"));
		if (paid) Inventory.owned.Add(sku);
		Host.Later(() => Raise(ActionProductPurchased, new BillingResult(paid, sku)));
	}

	public void Consume(string sku)
	{
		bool consumed = Inventory.owned.Remove(sku);
		Host.Later(() => Raise(ActionProductConsumed, new BillingResult(consumed, sku)));
	}

	static void Raise(Action<BillingResult> action, BillingResult result) { if (action != null) action(result); }
}

public static class GameDataExample
{
	public static void EnableCoinsBoost() { Console.WriteLine("[store] coins boost enabled"); }
}
