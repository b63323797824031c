/*
 * Shows a refill window while a collider is inside this trigger. Pressing its button fills the
 * FuelTank for a fixed 500 of stored career money.
 */
using UnityEngine;

public class GasStation : MonoBehaviour {

	public GameObject refillWindow;
	public UILabel moneyLabel;

	FuelTank fuelTank;

	// Use this for initialization
	void Start () {
		// Looked up once by scene object name. RefillButtonPressed writes to it.
		fuelTank = GameObject.Find("FuelTank").GetComponent<FuelTank>();
	}
	
	public void DisplayRefillWindow() {
		refillWindow.SetActive(true);
	}
	
	public void CloseRefillWindow() {
		refillWindow.SetActive(false);
	}
	
	public void RefillButtonPressed() {
		// Needs a stored balance of at least 500. For example, 1200 becomes 700 and the tank is
		// filled to capacity. With less money nothing happens and the window stays open.
		if(PreviewLabs.PlayerPrefs.HasKey("careerMoney") && PreviewLabs.PlayerPrefs.GetInt("careerMoney") >= 500) {
			fuelTank.currentFuel = fuelTank.tankCapacity;
			PreviewLabs.PlayerPrefs.SetInt("careerMoney", PreviewLabs.PlayerPrefs.GetInt("careerMoney") - 500);
			PreviewLabs.PlayerPrefs.Flush();
			moneyLabel.text = string.Format("Money: {0:C}", PreviewLabs.PlayerPrefs.GetInt("careerMoney"));
			CloseRefillWindow();
		}	
	}
	
	void OnTriggerEnter(Collider col) {
		DisplayRefillWindow();
	}
	
	void OnTriggerExit(Collider col) {
		CloseRefillWindow();
	}
}
