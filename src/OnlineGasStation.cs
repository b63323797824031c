/*
 * Sells a full fuel refill for 500 career money at a trigger zone. Any collider entering the
 * trigger opens the refill window and leaving it closes the window; the window's button calls
 * RefillButtonPressed.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class OnlineGasStation : MonoBehaviour 
{

	public GameObject refillWindow;
	public UILabel moneyLabel;

	private FuelTank fuelTank;

	private void Start () {

	}

	public void DisplayRefillWindow()
	{
		refillWindow.SetActive (true);
	}

	public void CloseRefillWindow()
	{
		refillWindow.SetActive (false);
	}

	public void RefillButtonPressed ()
	{
		// The truck is looked up on every press and must have at least one FuelTank child, or the
		// [0] index throws.
		fuelTank = GameObject.Find ("Online Career Manager").GetComponent<OnlineCareer>().truck.GetComponentsInChildren<FuelTank> ()[0];

		// With 1200 money, the tank is filled to capacity and 700 remains. With 499 or no key,
		// nothing happens and the window stays open.
		if (PlayerPrefs.HasKey ("careerMoney") && PlayerPrefs.GetInt ("careerMoney") >= 500) {
			fuelTank.currentFuel = fuelTank.tankCapacity;
			PlayerPrefs.SetInt ("careerMoney", PlayerPrefs.GetInt ("careerMoney") - 500);
			PlayerPrefs.Flush ();
			moneyLabel.text = string.Format ("Money: {0:C}", PlayerPrefs.GetInt ("careerMoney"));
			CloseRefillWindow ();
		}
	}

	void OnTriggerEnter(Collider col)
	{
		DisplayRefillWindow ();
	}

	void OnTriggerExit(Collider col)
	{
		CloseRefillWindow ();
	}
}
