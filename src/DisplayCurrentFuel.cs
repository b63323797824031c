using UnityEngine;

public class DisplayCurrentFuel : MonoBehaviour
{
	public UILabel fuelLabel;
	public FuelTank fuelTank;

	void Start ()
	{
		// Looked up by name; if no "FuelTank" object exists the inspector reference is kept.
		if(GameObject.Find("FuelTank"))
		{
			fuelTank = GameObject.Find("FuelTank").GetComponent<FuelTank>();
		}

		//Check if the saved fuel exists, if not set it to default
		if(!PreviewLabs.PlayerPrefs.HasKey("euTruckFuel")) 
		{
			// First run stores 700 as the default; the tank's own current value is left as set.
			PreviewLabs.PlayerPrefs.SetFloat("euTruckFuel", 700);
			PreviewLabs.PlayerPrefs.Flush();
		}
		else
			fuelTank.currentFuel = PreviewLabs.PlayerPrefs.GetFloat("euTruckFuel");

		fuelLabel = this.gameObject.GetComponent<UILabel>();
		
		//Save the current fuel every 30 seconds
		InvokeRepeating("SaveCurrentFuel", 0.0f, 30.0f);
	}
	
	void Update ()
	{
		// Shown with one decimal, e.g. 699.96 becomes "700.0 l".
		fuelLabel.text = fuelTank.currentFuel.ToString("F1") + " l";
	}

	void SaveCurrentFuel()
	{
		// Saved every 30 seconds, so up to 30 seconds of fuel use is lost if the game stops
		// between saves.
		PreviewLabs.PlayerPrefs.SetFloat("euTruckFuel", fuelTank.currentFuel);
		PreviewLabs.PlayerPrefs.Flush();
	}
}
