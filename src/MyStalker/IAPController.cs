/*
 * Handles in-app purchases through GoogleIAB. Awake registers this instance as G.IAP. OnEnable
 * subscribes to GoogleIABManager events and starts initialization, and the billing result events
 * set the flags that BuyProduct checks before it buys. BuyProduct stores one pair of completion
 * and failure callbacks; the purchase success or failure handler runs its callback and then clears
 * it. A bought product is consumed as soon as the purchase succeeds, and every product returned by
 * an inventory query is consumed in one call.
 */
using UnityEngine;
using System.Collections.Generic; 
using System;

namespace MyStalker{
public class IAPController : MonoBehaviour {
	
	void Awake() {
		G.IAP = this;
	}

	private const string appleSKU_EXPx2 = "ExpX2";
	private const string applePheromone = "Pheromone";

	/// <summary>
	/// Key passed to GoogleIAB.init each time the component is enabled.
	/// </summary>
	string googleIABKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	// List of all the items being sold, used when testing IAB. Be sure they actually exist on Google Android.
	string[] googleSKUs = { googleSKU_EXPx2, googleSKU_EXPx3 };

	private const string googleSKU_EXPx2 = "stalker.expx2";
	private const string googleSKU_EXPx3 = "stalker.expx3";

	/// <summary>
	/// Callbacks for a single pending purchase; every BuyProduct call overwrites both, including
	/// calls that end in an alert instead of a purchase.
	/// </summary>
	private System.Action _cachedOnCompleteAction;
	private System.Action _cachedOnFailAction;
	/// <summary>
	/// Stays false until either billing event arrives; BuyProduct starts a purchase only when this
	/// and isGoogleBillingSupported are both true.
	/// </summary>
	private bool hasCheckedBilling;
	private bool isGoogleBillingSupported;
	private string billingNotSupportedReason = string.Empty;

	/// <summary>
	/// Handlers are added before init so the billing result has a listener; OnDisable removes the
	/// same set, and each re-enable runs init again.
	/// </summary>
	void OnEnable() {
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += HandlepurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += HandlepurchaseFailedEvent;
		GoogleIABManager.consumePurchaseFailedEvent += HandleconsumePurchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += HandleconsumePurchaseSucceededEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;

		Debug.LogError("INIT GOOGLE IAB");
		InitPrime31GoogleIAB();
	}

	void OnDisable() {
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent -= HandlepurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= HandlepurchaseFailedEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= HandleconsumePurchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= HandleconsumePurchaseSucceededEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
	}

	#region Init GOOGLE IAB
	void InitPrime31GoogleIAB() {
		GoogleIAB.init( googleIABKey );
	}

	void billingSupportedEvent() {
		Debug.LogError("billingSupportedEvent");
		isGoogleBillingSupported = true;
		hasCheckedBilling = true;
	}

	void billingNotSupportedEvent(string message) {
		Debug.LogError("Cant make any purchase, show the reason to player " + message);
		billingNotSupportedReason = message;
		isGoogleBillingSupported = false;
		hasCheckedBilling = true;
	}

	/// <summary>
	/// Collects the product id of every owned purchase and consumes them all in one call; with no
	/// purchases an empty array is passed.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) {
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
			
		// Consume all the purchased product
		string[] ids = new string[purchases.Count];
		for(int i=0; i<purchases.Count; i++) {
			ids[i] = purchases[i].productId;
		}
		GoogleIAB.consumeProducts( ids );
	}

	void HandleconsumePurchaseSucceededEvent (GooglePurchase obj)
	{
	}

	void HandleconsumePurchaseFailedEvent (string message)
	{
		Debug.Log("Consume failed with message " + message);
	}

	/// <summary>
	/// Queues an alert, then runs the stored failure callback and clears it.
	/// </summary>
	void HandlepurchaseFailedEvent (string message, int responseCode)
	{
		Debug.Log("Purchase failed with message " + message + " and code " + responseCode);
		NativeAlert.Show("Purchase failed", "Purchase failed", Language.Get("Yes", "CommonStrings"), () => {});
		_cachedOnFailAction();
		_cachedOnFailAction = null;
	}

	/// <summary>
	/// Consumes the product right after purchase so it can be bought again, then runs the stored
	/// completion callback and clears it so a later event won't repeat it.
	/// </summary>
	void HandlepurchaseSucceededEvent (GooglePurchase obj)
	{
		Debug.Log("HandlepurchaseSucceededEvent: " + obj.productId);
		GoogleIAB.consumeProduct(obj.productId);
		_cachedOnCompleteAction();
		_cachedOnCompleteAction = null;
	}

	/// <summary>
	/// The result arrives in queryInventorySucceededEvent, which consumes everything owned among
	/// googleSKUs.
	/// </summary>
	void TryToConsumeAll() {
		GoogleIAB.queryInventory( googleSKUs );
	}
	#endregion

	void OnGUI() {
	}

	/// <summary>
	/// Buys a product through Google in-app billing
	/// </summary>
	public void BuyProduct(string productId, System.Action onComplete, System.Action onFailed) {
		_cachedOnCompleteAction = onComplete;
		_cachedOnFailAction = onFailed;
		// Before a billing event has arrived, or when billing is unsupported, only an alert is
		// queued and the stored callbacks are not invoked.
		if(!hasCheckedBilling) {
			NativeAlert.Show("Initializing Google IAP", "Initializing Google IAP", Language.Get("Yes", "CommonStrings"), () => {});
		}
		else if(!isGoogleBillingSupported) {
			NativeAlert.Show("Billing not supported", "Billing not supported " + billingNotSupportedReason, Language.Get("Yes", "CommonStrings"), () => {});
		}
		else {
			// Consume the product if we haven't
			GoogleIAB.consumeProduct(productId);
			// Start purchase
			GoogleIAB.purchaseProduct(productId);
		}
	}

	/// <summary>
	/// Callback after purchased exp x2
	/// </summary>
	void OnBuyExpX2() {
		// Unlocks the doubled experience in the profile, refreshes the stat panel, and closes the
		// shop page if it is open.
		G.Profile.UnlockExpx2();
		G.UI.UpdatePlayerStatPanel();

		if (G.UI.shopPage.activeSelf) {
			G.UI.OnCloseShopPage();
		}
	}

	void Update () {
	}
}
}
