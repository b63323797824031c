/*
 * Holds a product code and a loading window for a button handler that changes no state.
 */
using UnityEngine;

public class RemoveAdsController : MonoBehaviour {

    #region VARIABLES
    const string SKU_HUGE_LEVEL = "sku";

    public GameObject loadingPurchaseWindow;
    #endregion

    void Start() {
    }

    void Update() {
    }

    public void RemoveAdsPressed() {

		string key = "YOUR_STORE_SECRET_KEY";
    }
}
