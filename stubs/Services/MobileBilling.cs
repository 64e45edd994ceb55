// Stand-in for the mobile plug-in suite's billing (UM_InAppPurchaseManager, AndroidInAppPurchaseManager): the store
// answers a purchase unpaid on the next frame; only a test's FinishPurchasePaid, called before then, makes it succeed.
// The inventory holds the host's listings.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE {
	public class UM_BillingConnectionResult {
		public bool isSuccess;
	}
}

public class UM_PurchaseResult {
	public class Product { public string id; }
	public bool isSuccess;
	public Product product;
}

public class UM_InAppPurchaseManager {
	static UM_InAppPurchaseManager client;
	public static UM_InAppPurchaseManager Client { get { if (client == null) client = new UM_InAppPurchaseManager(); return client; } }
	readonly HashSet<string> purchased = new HashSet<string>();
	readonly List<string> open = new List<string>();
	public bool IsConnected { get; private set; }
	public event Action<UM_PurchaseResult> OnPurchaseFinished;

	public void Connect() { IsConnected = true; Debug.Log("Billing connected"); }
	// Only a paid purchase, which a test's own call makes, counts as bought.
	public bool IsProductPurchased(string productId) { return purchased.Contains(productId); }
	public void Purchase(string productId) {
		open.Add(productId);
		UM_Runner.NextFrame(() => { if (open.Remove(productId)) Finish(productId, false); });
	}

	// For tests only: ends the purchase of productId as paid.
	public void FinishPurchasePaid(string productId) { open.Remove(productId); Finish(productId, true); }

	void Finish(string productId, bool paid) {
		if (paid) purchased.Add(productId);
		Debug.Log("Billing purchase: " + productId + (paid ? " (paid)" : " (unpaid)"));
		UM_PurchaseResult result = new UM_PurchaseResult { isSuccess = paid, product = new UM_PurchaseResult.Product { id = productId } };
		if (OnPurchaseFinished != null) OnPurchaseFinished(result);
	}
}

public class GoogleProductTemplate {
	public string LocalizedPrice;
}

public class AndroidInventory {
	readonly Dictionary<string, GoogleProductTemplate> products = new Dictionary<string, GoogleProductTemplate>();

	// For the host: lists a store product with its localised price.
	public void AddProduct(string productId, string localizedPrice) { products[productId] = new GoogleProductTemplate { LocalizedPrice = localizedPrice }; }

	public GoogleProductTemplate GetProductDetails(string productId) {
		GoogleProductTemplate template;
		return productId != null && products.TryGetValue(productId, out template) ? template : null;
	}
}

public class AndroidInAppPurchaseManager {
	static AndroidInAppPurchaseManager instance;
	public static AndroidInAppPurchaseManager Instance { get { if (instance == null) instance = new AndroidInAppPurchaseManager(); return instance; } }
	public static AndroidInAppPurchaseManager Client { get { return Instance; } }
	public readonly AndroidInventory Inventory = new AndroidInventory();

	public void Purchase(string productId) { UM_InAppPurchaseManager.Client.Purchase(productId); }
}
