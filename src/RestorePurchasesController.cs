/*
 * Drives restore and purchase flows through the static BillingStore events and shows a matching
 * window for each outcome. Start initialises the store, and OnEnable and OnDisable attach and
 * detach the handlers, so results reach this object only while it is enabled. RestorePurchase and
 * RemoveAdsPressed show a loading window and then start the store request. The event handlers hide
 * the loading windows and show a success or failure window, which the Close methods hide again.
 */
using UnityEngine;


public class RestorePurchasesController : MonoBehaviour {

    #region VARIABLES
    const string SKU_HUGE_LEVEL = "sku";

    public GameObject loadingWindow;
    public GameObject appstoreNotConnectedWindow;
    public GameObject restoreFailedWindow;
    public GameObject restoreSuccessfulWindow;

    public GameObject purchaseFailedWindow;
    public GameObject purchaseSuccessfulWindow;

    public GameObject loadingPurchaseWindow;

    public bool restoringOrBuying;
    #endregion

    #region UNITY_EVENTS

    void Start() {
        // Start runs after OnEnable, so any support event that init raises finds its handler
        // already attached.
        InitStore();
    }

    void OnEnable() {
        BillingStore.billingSupportedEvent += billingSupportedEvent;
        BillingStore.billingNotSupportedEvent += billingNotSupportedEvent;
        BillingStore.transactionRestoredEvent += transactionRestoredEvent;
        BillingStore.restoreFailedEvent += restoreFailedEvent;
        BillingStore.restoreSucceededEvent += restoreSucceededEvent;
        BillingStore.purchaseFailedEvent += purchaseFailedEvent;
    }

    void OnDisable() {
        // This mirrors OnEnable, because the static events would otherwise keep calling handlers
        // on a disabled or destroyed object.
        BillingStore.billingSupportedEvent -= billingSupportedEvent;
        BillingStore.billingNotSupportedEvent -= billingNotSupportedEvent;
        BillingStore.transactionRestoredEvent -= transactionRestoredEvent;
        BillingStore.restoreFailedEvent -= restoreFailedEvent;
        BillingStore.restoreSucceededEvent -= restoreSucceededEvent;
        BillingStore.purchaseFailedEvent -= purchaseFailedEvent;
    }

    #endregion

    #region FUNCTIONS
    public void InitStore() {
        BillingStore.init();
    }

    public void RestorePurchase() {
        loadingWindow.SetActive(true);
        BillingStore.restoreTransactions();
    }

    public void RemoveAdsPressed() {
        loadingPurchaseWindow.SetActive(true);
        BillingStore.purchaseProduct(SKU_HUGE_LEVEL);
    }

    #endregion

    #region EVENTS
    void billingSupportedEvent() {
    }

    /// <summary>
    /// Hides only loadingWindow and shows no error window; the message goes to the Unity console.
    /// </summary>
    void billingNotSupportedEvent(string error) {
        Debug.Log("Billing Not Supported");
        loadingWindow.SetActive(false);
    }

    void transactionRestoredEvent(string nevemkaj) {
    }

    void restoreFailedEvent(string error) {
        Debug.Log("Restore Failed");
        Debug.Log(error);
        loadingWindow.SetActive(false);
        restoreFailedWindow.SetActive(true);
    }

    /// <summary>
    /// Clears both loading windows, whichever one was shown, then shows the restore success window.
    /// </summary>
    void restoreSucceededEvent() {
        Debug.Log("Restore Succeded");
        loadingPurchaseWindow.SetActive(false);
        loadingWindow.SetActive(false);
        restoreSuccessfulWindow.SetActive(true);
    }

    /// <summary>
    /// Clears both loading windows before showing the failure window; num and error are not
    /// displayed.
    /// </summary>
    void purchaseFailedEvent(int num, string error) {
        loadingWindow.SetActive(false);
        loadingPurchaseWindow.SetActive(false);
        purchaseFailedWindow.SetActive(true);
    }
    #endregion

    public void CloseRestoreSuccessfullWindow() {
        restoreSuccessfulWindow.SetActive(false);
    }

    public void CloseNotConnectedWindow() {
        appstoreNotConnectedWindow.SetActive(false);
    }

    public void CloseRestoreFailedWindow() {
        restoreFailedWindow.SetActive(false);
    }

    public void ClosePurchaseSuccessfulWindow() {
        purchaseSuccessfulWindow.SetActive(false);
    }

    public void ClosePurchaseFailedWindow() {
        purchaseFailedWindow.SetActive(false);
    }

}
