// Stand-in for the app store's billing: it answers unpaid, on the next frame, as a store answers
// later. Billing is supported, a restore finds nothing bought, and every purchase fails.
using System;
using UnityEngine;

public static class BillingStore {
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<string> transactionRestoredEvent;
	public static event Action<string> restoreFailedEvent;
	public static event Action restoreSucceededEvent;
	public static event Action<int, string> purchaseFailedEvent;

	static BillingStore() {
		Engine.OnReset += () => {
			billingSupportedEvent = null;
			billingNotSupportedEvent = null;
			transactionRestoredEvent = null;
			restoreFailedEvent = null;
			restoreSucceededEvent = null;
			purchaseFailedEvent = null;
		};
	}

	public static void init() {
		Engine.Later(() => { if (billingSupportedEvent != null) billingSupportedEvent(); });
	}

	/// <summary>Nothing was bought, so nothing is restored.</summary>
	public static void restoreTransactions() {
		Engine.Later(() => { if (restoreSucceededEvent != null) restoreSucceededEvent(); });
	}

	public static void purchaseProduct(string sku) {
		Engine.Later(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(0, "Purchase of " + sku + " failed: the store took no payment"); });
	}
}
