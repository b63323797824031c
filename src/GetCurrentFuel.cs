using UnityEngine;

/// <summary>
/// Drives a UISlider from the fuel tank's fill ratio each frame.
/// </summary>
public class GetCurrentFuel : MonoBehaviour {

	public GameObject fuelTank;
	
	// Use this for initialization
	void Start () {
		fuelTank = GameObject.Find("FuelTank");
		// Overwritten on the first Update by the ratio, which lies in 0..1 while fuel stays within
		// capacity.
		GetComponent<UISlider>().value = fuelTank.GetComponent<FuelTank>().tankCapacity;
	}
	
	// Update is called once per frame
	void Update () {
		// Example: 30 fuel in a 120 tank gives 0.25; a zero capacity divides by zero.
		GetComponent<UISlider>().value = fuelTank.GetComponent<FuelTank>().currentFuel / fuelTank.GetComponent<FuelTank>().tankCapacity;
	}
}
