/*
 * Runs the career training hub: entering its trigger offers a random delivery job, and the player
 * accepts it, delivers or loses the trailer, and spends earnings on a respray or a garage. Money,
 * truck color and garage ownership live in the saved PlayerPrefs store and are flushed after each
 * change, while the offer on display lives in randomDestination, randomTrailer and
 * currentJobMoney. generateJob fills those fields, AcceptJob shows the chosen destination and
 * trailer from them, and trailerDelivered or trailerDestroyed reads the same indices to hide them
 * again, so the indices must not change between acceptance and the end of a job. onMission stops
 * the trigger from making new offers while a job runs.
 */
using UnityEngine;

public class TrainingCenterManagerNGUI : MonoBehaviour {
	
	public GameObject jobSelectionWindow;
	public UILabel cargoToDeliverLabel;
	public UILabel jobDescriptionLabel;
	public UILabel moneyOfferLabel;
	public GameObject noMoreJobsLabel;
	public GameObject nextJobButton;
	
	public UILabel moneyLabel;
	
	public UILabel currentDestinationLabel;
	
	public GameObject messageWindow;
	public UILabel transferedMoneyLabel;
	
	public GameObject garageBuyWindow;
	public GameObject resprayWindow;
	public UILabel resprayColorLabel;
	
	public GameObject trailerDestroyedWindow;
	public GameObject garageBuyIndicator;
	
	public GameObject truck;
	public GameObject truckMaterial;
	
	public Texture blueTex;
	public Texture greenTex;
	public Texture blackTex;
	public Texture cyanTex;
	public Texture grayTex;
	public Texture pinkTex;
	public Texture redTex;
	public Texture whiteTex;
	public Texture yellowTex;
	
	public Transform trailerSpawnPoint;
	public GameObject trailer;
	/// <summary>
	/// Indexed by the random draws in generateJob, which has cargo text and pay only for indices 0
	/// to 3; higher indices reuse the previous offer's text or pay.
	/// </summary>
	public GameObject[] destinations;
	public GameObject[] trailers;
	private int randomTrailer;
	
	public GameObject garageDoor1;
	public GameObject garageDoor2;
	public GameObject garageDoor3;
	
	public bool onMission;
	
	private int randomDestination;
	/// <summary>
	/// Color index 0 to 8 in the order blue, green, black, cyan, gray, pink, red, white, yellow;
	/// ResprayColorButtonPressed changes it before it is paid for and saved.
	/// </summary>
	private int truckColorNum;
	
	/// <summary>
	/// One entry is drawn at random for the cargo text of trailer types 0 and 1.
	/// </summary>
	private string[] cargoItems = new string[] { 
        "PCs", "computer parts", "auto parts", "hardware", "building material", "clothes", "shoes", "glass", "glasses", "wheels", "rims", 
		"tables", "chairs", "TVs", "LCD monitors", "beds", "sports equipment", "doors", "sinks", "showers", "light bulbs", "paper", 
		"parcels", "bicycles", "books", "paintings", "flowers", "stereos", "speakers", "DVDs", "toys", "electronics",
		"linens", "beverages", "office supplies"};
	
	void Start () {
		offeredJobCount = 0;
		//Hide garage doors if needed
		if(PreviewLabs.PlayerPrefs.HasKey("careerGarageDemo"))
		{
			// The garage counts as owned once the careerGarageDemo key exists, whatever its value;
			// BuyGarage is what writes it.
			garageDoor1.SetActive(false);
			garageDoor2.SetActive(false);
			garageDoor3.SetActive(false);
			garageBuyIndicator.SetActive(false);
		}
		
		if(!PreviewLabs.PlayerPrefs.HasKey("truckColor"))
		{
			// A first run stores color 0, blue, so later reads of truckColor find a value.
			PreviewLabs.PlayerPrefs.SetInt("truckColor", 0);
			PreviewLabs.PlayerPrefs.Flush();
			truckColorNum = 0;
			resprayColorLabel.text = "Color: Blue";
		}
		else
		{
			// A stored value outside 0 to 8 matches no case, leaving the material's texture and
			// the label as they were.
			truckColorNum = PreviewLabs.PlayerPrefs.GetInt("truckColor");
			//Set color
			switch(truckColorNum)
			{
				case 0:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", blueTex);
					resprayColorLabel.text = "Color: Blue";
				break;
				
				case 1:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", greenTex);
					resprayColorLabel.text = "Color: Green";
				break;
				
				case 2:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", blackTex);
					resprayColorLabel.text = "Color: Black";
				break;
				
				case 3:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", cyanTex);
					resprayColorLabel.text = "Color: Cyan";
				break;
				
				case 4:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", grayTex);
					resprayColorLabel.text = "Color: Gray";
				break;
				
				case 5:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", pinkTex);
					resprayColorLabel.text = "Color: Pink";
				break;
				
				case 6:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", redTex);
					resprayColorLabel.text = "Color: Red";
				break;
				
				case 7:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", whiteTex);
					resprayColorLabel.text = "Color: White";
				break;
				
				case 8:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", yellowTex);
					resprayColorLabel.text = "Color: Yellow";
				break;
			}
		}
		
		if(!PreviewLabs.PlayerPrefs.HasKey("careerMoney"))
		{
			// The C format prints currency in the current culture, so symbol and separators follow
			// the device's locale.
			moneyLabel.text = string.Format("Money {0:C}", 0);
		}
		else
		{
			moneyLabel.text = string.Format("Money: {0:C}", PreviewLabs.PlayerPrefs.GetInt("careerMoney"));
		}
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// Every entry while free makes a fresh offer and counts toward offeredJobCount, so leaving and
	/// re-entering the trigger also uses up offers.
	/// </summary>
	void OnTriggerEnter(Collider collider)
	{
		if(!onMission)
		{
			generateJob();
			jobSelectionWindow.SetActive(true);
		}
	}
	
	void OnTriggerExit(Collider collider)
	{
		jobSelectionWindow.SetActive(false);
	}
	
	/// <summary>
	/// Ends a job with pay: resets the offer count so offers are possible again, adds
	/// currentJobMoney to the stored total or creates it, then undoes what AcceptJob set up.
	/// </summary>
	public void trailerDelivered()
	{
		onMission = false;
		offeredJobCount = 0;
		noMoreJobsLabel.SetActive(false);
		nextJobButton.SetActive(true);
		
		currentDestinationLabel.text = "Current destination: none";
		if(GameObject.Find("Destination 3D Label"))
		{
			GameObject.Find("Destination 3D Label").GetComponent<UILabel>().text = "No destination";
		}
		if(GameObject.Find("Truck And Trailer Icon"))
		{
			GameObject.Find("Truck And Trailer Icon").GetComponent<UITexture>().depth = -1;
		}
		
		//Send cash to the player
		if(!PreviewLabs.PlayerPrefs.HasKey("careerMoney"))
		{
			PreviewLabs.PlayerPrefs.SetInt("careerMoney", currentJobMoney);
			PreviewLabs.PlayerPrefs.Flush();
		}
		else
		{
			PreviewLabs.PlayerPrefs.SetInt("careerMoney", PreviewLabs.PlayerPrefs.GetInt("careerMoney")+currentJobMoney);
			PreviewLabs.PlayerPrefs.Flush();
		}
		
		moneyLabel.text = string.Format("Money: {0:C}", PreviewLabs.PlayerPrefs.GetInt("careerMoney"));
		
		//Detach trailer from tow connection point
		destinations[randomDestination].SetActive(false);
		// Removing the truck's CharacterJoint uncouples the trailer, which is then frozen and
		// returned to the spawn point to wait hidden for the next AcceptJob.
		Destroy(truck.transform.GetComponent("CharacterJoint"));
		trailer.GetComponent<Rigidbody>().isKinematic = true;	
		trailer.transform.position = trailerSpawnPoint.position;
		trailer.transform.rotation = trailerSpawnPoint.rotation;
		trailers[randomTrailer].SetActive(false);
		trailer.SetActive(false);
	}
	
	/// <summary>
	/// Same cleanup as trailerDelivered but without pay; offeredJobCount and the job buttons keep
	/// their values, so an offer limit already reached still holds.
	/// </summary>
	public void trailerDestroyed()
	{
		onMission = false;
		
		currentDestinationLabel.text = "Current destination: none";
		if(GameObject.Find("Destination 3D Label"))
		{
			GameObject.Find("Destination 3D Label").GetComponent<UILabel>().text = "No destination";
		}
		if(GameObject.Find("Truck And Trailer Icon"))
		{
			GameObject.Find("Truck And Trailer Icon").GetComponent<UITexture>().depth = -1;
		}
		
		
		//Detach trailer from tow connection point
		destinations[randomDestination].SetActive(false);
		Destroy(truck.transform.GetComponent("CharacterJoint"));
		trailer.GetComponent<Rigidbody>().isKinematic = true;	
		trailer.transform.position = trailerSpawnPoint.position;
		trailer.transform.rotation = trailerSpawnPoint.rotation;
		trailers[randomTrailer].SetActive(false);
		trailer.SetActive(false);
	}
	/// <summary>
	/// Offers made since the last delivery; generateJob compares it with a random cap.
	/// </summary>
	private int offeredJobCount;
	int currentJobMoney;
	/// <summary>
	/// Scales only the random part of the pay, never the base amount.
	/// </summary>
	public int jobMoneyMultiplier = 1;
	
	void generateJob()
	{
		// A new cap of 3, 4 or 5 is drawn each call, as the int Random.Range excludes its upper
		// bound. Counts 0 to 2 always pass; at 3 a call is refused if the draw is 3, at 4 if it is
		// 3 or 4, and at 5 always, so at most 5 offers are made, and a refusal at 3 or 4 is not
		// final because the next call draws again.
		if(offeredJobCount >= Random.Range(3, 6))
		{
			noMoreJobsLabel.SetActive(true);
			nextJobButton.SetActive(false);
			return;
		}
		
		offeredJobCount++;
		
		randomDestination = Random.Range(0, destinations.Length);
		randomTrailer = Random.Range(0, trailers.Length);
		
		// A trailer index outside 0 to 3 leaves the cargo label showing the previous offer's text.
		switch(randomTrailer)
		{
			case 0:
				cargoToDeliverLabel.text = "Cargo to deliver: a trailer full of " + cargoItems[Random.Range(0, cargoItems.Length)];
			break;
			
			case 1:
				cargoToDeliverLabel.text = "Cargo to deliver: shipping container containing " + cargoItems[Random.Range(0, cargoItems.Length)];
			break;
			
			case 2:
				cargoToDeliverLabel.text = "Cargo to deliver: empty trailer";
			break;
			
			case 3:
				cargoToDeliverLabel.text = "Cargo to deliver: two containers";
			break;
		}
		
		jobDescriptionLabel.text = "Job description: deliver the trailer from park spot to the " + destinations[randomDestination].name;
		// Pay is a base per destination plus a random part times jobMoneyMultiplier: destination 0
		// with a draw of 100 and a multiplier of 2 gives 1500 + 200 = 1700. Indices above 3 keep
		// the previous pay and label.
		switch(randomDestination)
		{
			case 0:
			currentJobMoney = 1500 + Random.Range(25, 550) * jobMoneyMultiplier;
			moneyOfferLabel.text = string.Format("Money offered: {0:C}", currentJobMoney);
			break;
			
			case 1:
			currentJobMoney = 1000 + Random.Range(25, 370) * jobMoneyMultiplier;
			moneyOfferLabel.text = string.Format("Money offered: {0:C}", currentJobMoney);
			break;
			
			case 2:
			currentJobMoney = 500 + Random.Range(25, 320) * jobMoneyMultiplier;
			moneyOfferLabel.text = string.Format("Money offered: {0:C}", currentJobMoney);
			break;
			
			case 3:
			currentJobMoney = 300 + Random.Range(25, 170) * jobMoneyMultiplier;
			moneyOfferLabel.text = string.Format("Money offered: {0:C}", currentJobMoney);
			break;
		}		
		
		Debug.Log(currentJobMoney);
	}
	
	public void CloseWindow()
	{
		jobSelectionWindow.SetActive(false);
	}
	
	/// <summary>
	/// Replaces the shown offer, going through the same offer limit as a trigger entry.
	/// </summary>
	public void NextJob()
	{
		generateJob();
	}
	
	/// <summary>
	/// Reports currentJobMoney, the pay of the last offer generated.
	/// </summary>
	public void DisplayMessageWindow()
	{
		messageWindow.SetActive(true);
		transferedMoneyLabel.text = string.Format("{0:C} has been transfered to your bank account.", currentJobMoney);
	}
	
	public void CloseMessageWindow()
	{
		messageWindow.SetActive(false);
	}
	
	public void DisplayTrailerDestroyedWindow()
	{
		trailerDestroyedWindow.SetActive(true);
	}
	
	public void HideTrailerDestroyedWindow()
	{
		trailerDestroyedWindow.SetActive(false);
	}
	
	public void DisplayGarageBuyWindow()
	{
		garageBuyWindow.SetActive(true);
	}
	
	public void CloseGarageBuyWindow()
	{
		garageBuyWindow.SetActive(false);
	}
	
	public void DisplayResprayWindow()
	{
		if(truck.name != "Truck 2")
		{
			resprayWindow.SetActive(true);
		}
		//No respray capability for Truck 2.
	}
	
	public void CloseResprayWindow()
	{
		resprayWindow.SetActive(false);
	}
	
	/// <summary>
	/// Only steps the pending choice forward, 8 wrapping to 0, and shows its name; nothing is saved
	/// or applied until ResprayButtonPressed. Values outside 0 to 8 stay as they are.
	/// </summary>
	public void ResprayColorButtonPressed()
	{
		switch(truckColorNum)
		{
			case 0:
			resprayColorLabel.text = "Color: Blue";
			truckColorNum = 1;
			resprayColorLabel.text = "Color: Green";
			break;
			
			case 1:
			resprayColorLabel.text = "Color: Green";
			truckColorNum = 2;
			resprayColorLabel.text = "Color: Black";
			break;
			
			case 2:
			resprayColorLabel.text = "Color: Black";
			truckColorNum = 3;
			resprayColorLabel.text = "Color: Cyan";
			break;
			
			case 3:
			resprayColorLabel.text = "Color: Cyan";
			truckColorNum = 4;
			resprayColorLabel.text = "Color: Gray";
			break;
			
			case 4:
			resprayColorLabel.text = "Color: Gray";
			truckColorNum = 5;
			resprayColorLabel.text = "Color: Pink";
			break;
			
			case 5:
			resprayColorLabel.text = "Color: Pink";
			truckColorNum = 6;
			resprayColorLabel.text = "Color: Red";
			break;
			
			case 6:
			resprayColorLabel.text = "Color: Red";
			truckColorNum = 7;
			resprayColorLabel.text = "Color: White";
			break;
			
			case 7:
			resprayColorLabel.text = "Color: White";
			truckColorNum = 8;
			resprayColorLabel.text = "Color: Yellow";
			break;
			
			case 8:
			resprayColorLabel.text = "Color: Yellow";
			truckColorNum = 0;
			resprayColorLabel.text = "Color: Blue";
			break;
		}
	}
	
	/// <summary>
	/// Charges 3500 only when stored money covers it, then saves the chosen color and applies its
	/// texture. On a refusal truckColorNum keeps the unsaved choice, so the next cycle continues
	/// from it rather than from the saved color; the window closes either way.
	/// </summary>
	public void ResprayButtonPressed()
	{
		if(PreviewLabs.PlayerPrefs.GetInt("careerMoney")-3500 >= 0)
		{
			PreviewLabs.PlayerPrefs.SetInt("careerMoney", PreviewLabs.PlayerPrefs.GetInt("careerMoney")-3500);
			PreviewLabs.PlayerPrefs.SetInt("truckColor", truckColorNum);
			PreviewLabs.PlayerPrefs.Flush();
			moneyLabel.text = string.Format("Money: {0:C}", PreviewLabs.PlayerPrefs.GetInt("careerMoney"));
		
			//Set color
			switch(truckColorNum)
			{
				case 0:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", blueTex);
				break;
				
				case 1:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", greenTex);
				break;
				
				case 2:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", blackTex);
				break;
				
				case 3:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", cyanTex);
				break;
				
				case 4:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", grayTex);
				break;
				
				case 5:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", pinkTex);
				break;
				
				case 6:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", redTex);
				break;
				
				case 7:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", whiteTex);
				break;
				
				case 8:
					truckMaterial.GetComponent<Renderer>().material.SetTexture("_MainTex", yellowTex);
				break;
			}
		}
		resprayWindow.SetActive(false);
	}
	
	/// <summary>
	/// Charges 50000 once, only while the garage is not owned and money covers it; the saved flag
	/// is what Start checks to keep the doors hidden on later runs.
	/// </summary>
	public void BuyGarage()
	{
		if(!PreviewLabs.PlayerPrefs.HasKey("careerGarageDemo"))
		{
			if(PreviewLabs.PlayerPrefs.GetInt("careerMoney")-50000 >= 0)
			{
				PreviewLabs.PlayerPrefs.SetBool("careerGarageDemo", true);
				PreviewLabs.PlayerPrefs.SetInt("careerMoney", PreviewLabs.PlayerPrefs.GetInt("careerMoney")-50000);
				PreviewLabs.PlayerPrefs.Flush();
				moneyLabel.text = string.Format("Money: {0:C}", PreviewLabs.PlayerPrefs.GetInt("careerMoney"));
				//Hide garage doors
				garageDoor1.SetActive(false);
				garageDoor2.SetActive(false);
				garageDoor3.SetActive(false);
				//Switch off the garage forsale indicator
				garageBuyIndicator.SetActive(false);
			}
		}
		garageBuyWindow.SetActive(false);
	}
	
	public void AcceptJob()
	{
		//Only accept a job if all the trailers have been delivered.
		if(!onMission)
		{
			onMission = true;
			jobSelectionWindow.SetActive(false);
		
			// Uses the indices from the latest generateJob; trailerDelivered or trailerDestroyed
			// later hides exactly these objects again.
			currentDestinationLabel.text = "Current destination: " + destinations[randomDestination].name;
			if(GameObject.Find("Destination 3D Label"))
			{
				GameObject.Find("Destination 3D Label").GetComponent<UILabel>().text = destinations[randomDestination].name;
			}
		
			destinations[randomDestination].SetActive(true);
			// The trailer is positioned before activation so it appears at the spawn point.
			trailer.transform.position = trailerSpawnPoint.position;
			trailer.transform.rotation = trailerSpawnPoint.rotation;
			trailer.SetActive(true);
			trailers[randomTrailer].SetActive(true);
		}
	}
}
