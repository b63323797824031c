/*
 * Drives the restore-purchases controller through its windows against a store that never charges.
 * Each test builds the controller with every window hidden, then steps the engine so the store's
 * answer arrives. It then checks which windows are showing. Restoring ends in the success window,
 * buying remove-ads ends in the failure window, and after a level load only the controller built
 * afterwards reacts.
 */
using UnityEngine;
using Xunit;

/// <summary>Restore purchases and the remove-ads purchase against the unpaid store.</summary>
public class PurchaseTests {
	static RestorePurchasesController Controller() {
		RestorePurchasesController store = Host.Build<RestorePurchasesController>("Restore Purchases Controller");
		// All seven windows start hidden, so every activeSelf check below shows only what the
		// controller itself opened.
		foreach (GameObject w in new[] { store.loadingWindow, store.restoreSuccessfulWindow, store.restoreFailedWindow, store.purchaseFailedWindow, store.purchaseSuccessfulWindow, store.loadingPurchaseWindow, store.appstoreNotConnectedWindow })
			w.SetActive(false);
		return store;
	}

	[Fact]
	public void RestorePurchasesFromTheOptionsShowsTheLoadingWindowThenTheStoresAnswer() {
		Host.Fresh();
		GUIMainMenu menu = Host.Build<GUIMainMenu>("Main Menu");
		RestorePurchasesController store = menu.restorePurchaseController = Controller();
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		Host.Press("Options_Button.png");
		Host.Press("Restore Purchases");
		// The loading window is up before any step; the store's answer needs one more frame to
		// replace it.
		Assert.True(store.loadingWindow.activeSelf);
		Engine.Step(0.02f);
		Assert.False(store.loadingWindow.activeSelf);
		Assert.True(store.restoreSuccessfulWindow.activeSelf);
		// A successful restore from this store writes no unlock key.
		Assert.False(PreviewLabs.PlayerPrefs.HasKey("hugelevelunlocked"));
		store.CloseRestoreSuccessfullWindow();
		Assert.False(store.restoreSuccessfulWindow.activeSelf);
	}

	[Fact]
	public void RemoveAdsIsRefusedByTheUnpaidStore() {
		Host.Fresh();
		RestorePurchasesController store = Controller();
		Engine.Step(0.02f);
		store.RemoveAdsPressed();
		Assert.True(store.loadingPurchaseWindow.activeSelf);
		Engine.Step(0.02f);
		Assert.False(store.loadingPurchaseWindow.activeSelf);
		Assert.False(store.loadingWindow.activeSelf);
		Assert.True(store.purchaseFailedWindow.activeSelf);
		Assert.False(store.purchaseSuccessfulWindow.activeSelf);
		store.ClosePurchaseFailedWindow();
		Assert.False(store.purchaseFailedWindow.activeSelf);
	}

	[Fact]
	public void AfterTheMenuWasLeftOnlyTheNewMenusControllerAnswers() {
		Host.Fresh();
		RestorePurchasesController left = Controller();
		Engine.Step(0.02f);
		Application.LoadLevel("Course_1");
		RestorePurchasesController store = Controller();
		Engine.Step(0.02f);
		store.RestorePurchase();
		store.RemoveAdsPressed();
		Engine.Step(0.02f);
		Assert.True(store.restoreSuccessfulWindow.activeSelf && store.purchaseFailedWindow.activeSelf);
		// The controller built before the level load shows neither answer, so both requests
		// reached only the new one.
		Assert.False(left.restoreSuccessfulWindow.activeSelf || left.purchaseFailedWindow.activeSelf);
	}
}
