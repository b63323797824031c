using UnityEngine;

/// <summary>
/// Local career state: generates jobs, spawns trailers, pays out and shows ads.
/// </summary>
public class OnlineCareer : MonoBehaviour {
	public OnlineGameGUI playGUI; //playGUI gameObject with the script attached
	public GameObject jobSelectionWindow; //GUI panel for displaying info about the job to be accepted
	public UILabel cargoToDeliverLabel;
	public UILabel jobDescriptionLabel;
	public UILabel moneyOfferLabel;
	public GameObject noMoreJobsLabel;
	public GameObject nextJobButton;
	public UILabel moneyLabel;
	public UILabel currentDestinationLabel;
	public GameObject messageWindow;
	public UILabel transferedMoneyLabel;
	public GameObject garageBuyWindow; //GUI window for repair, paint, or buy
	public GameObject resprayWindow; // GUI window showing list of colors and a cost of respray
	public UILabel resprayColorLabel;
	public GameObject trailerDestroyedWindow; //GUI Window explaining you have destroyed your trailer and wont get payed
	public GameObject garageBuyIndicator; //On screen text to let players know they can buy a truck that is too expensive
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
	public GameObject networkTrailerMine;
	public GameObject[] destinations;
	public GameObject[] trailers;
	private int randomTrailer;
	public GameObject garageDoor1;
	public GameObject garageDoor2;
	public GameObject garageDoor3;
	public int jobMoneyMultiplier = 1;
	public bool onMission = false;
	//full of text for describing cargo
	private string[] cargoItems = new string[] {
		"PCs", 
		"computer parts", 
		"auto parts", 
		"hardware", 
		"building material", 
		"clothes", 
		"shoes", 
		"glass", 
		"glasses", 
		"wheels", 
		"rims", 
		"tables", 
		"chairs", 
		"TVs", 
		"LCD monitors", 
		"beds", 
		"sports equipment", 
		"doors", 
		"sinks", 
		"showers", 
		"light bulbs", 
		"paper", 
		"parcels", 
		"bicycles", 
		"books", 
		"paintings", 
		"flowers", 
		"stereos", 
		"speakers", 
		"DVDs", 
		"toys", 
		"electronics", 
		"linens", 
		"beverages", 
		"office supplies"};
	
	private int randomDestination;
	private int truckColorNum;
	private int offeredJobCount;
	private int currentJobMoney;
	
	void Start (){
		// Refetching after hide or a failed fetch keeps a video ad loaded for the next delivery.
		HZVideoAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if(adState.Equals("show")){
// Called when the video ad view has been shown.
			}
			if(adState.Equals("hide")){
// Called when the video ad view has been hidden.
HZVideoAd.fetch("default");
			}
			if(adState.Equals("click")){
// Called when the video ad has been clicked (when the user taps on it).
			}
			if(adState.Equals("failed")){
// Called when the ad failed to be shown, usually due to device or network
				}
			if(adState.Equals("available")){
//Called when the ad has loaded/prefetched and is ready to be shown
}
			if(adState.Equals("fetch_failed")){
//Called when the ad failed to be fetched, possibly due to network/server issues or because there was no ad to be displayed. A delayed fetch should be performed.
HZVideoAd.fetch("default");
				}
			if(adState.Equals("audio_starting")){
//Called just before the app's audio is expected to go silent for the ad playback. This allows you to save your audio state or adjust the audio to play nice with incentivized ads.
			}
			if(adState.Equals("audio_finished")){
//Called after the ad has completed playing audio, just after the call to onHide(). You should un-pause or restart any audio playback you had stopped in onStarted() at this time.
			}
 
		};
		HZVideoAd.setDisplayListener (listener);
		HZVideoAd.fetch("default");
		
		if (!PreviewLabs.PlayerPrefs.HasKey("careerMoney")){
			// This format has no colon, unlike the saved-money case.
			moneyLabel.text = string.Format("Money {0:C}", 0);
		}
		else{
			moneyLabel.text = string.Format("Money: {0:C}", PreviewLabs.PlayerPrefs.GetInt("careerMoney"));
		}
	}
	
	void Update (){
	}
	
	/// <summary>
	/// Counts as a lost trailer, so resetting also drops the current job and shows an interstitial.
	/// </summary>
	public void resetTruck () {
		trailerDestroyed();
		truck.GetComponent<Rigidbody>().velocity = Vector3.zero;
		truck.transform.position = new Vector3(0, 1, 0);
		truck.transform.rotation = Quaternion.identity;
	}
	
	/// <summary>
	/// Fires on entering this object's trigger and only offers a job while none is active.
	/// </summary>
	void OnTriggerEnter (Collider collider){
		if (!onMission)
		{
			generateJob();
			jobSelectionWindow.SetActive(true);
		}	
	}
	
	
	
	private void generateJob (){
		// The cap is rerolled each call, so after 3 to 5 offers no more are given until a delivery
		// resets offeredJobCount.
		if (offeredJobCount >= Random.Range(3, 6)) 
		{
			noMoreJobsLabel.SetActive(true);
			nextJobButton.SetActive(false);
			
		}
		else
		{
			offeredJobCount++;
			randomDestination = Random.Range(0, destinations.Length);
		
			randomTrailer = Random.Range(0, trailers.Length);
			
			// Only trailer indices 0 to 3 set a cargo text; extra trailers keep the previous
			// label.
			switch (randomTrailer)
			{
				case 0:
				{
					cargoToDeliverLabel.text = "Cargo to deliver: a trailer full of " + cargoItems[Random.Range(0, cargoItems.Length)];
				}
				break;
				
				case 1:
				{
					cargoToDeliverLabel.text = "Cargo to deliver: shipping container containing " + cargoItems[Random.Range(0, cargoItems.Length)];
				}
				break;
				
				case 2:
				{
					cargoToDeliverLabel.text = "Cargo to deliver: empty trailer";
				}
				break;
				
				case 3:
				{
					cargoToDeliverLabel.text = "Cargo to deliver: two containers";
				}
				break;
			}
			
			jobDescriptionLabel.text = "Job description: deliver the trailer from park spot to the " + destinations[randomDestination].name;
			
			// Pay is a base plus a multiplied random bonus, e.g. destination 0 with bonus 100 and
			// multiplier 1 gives 1600. Destinations past index 3 keep the previous amount.
			switch (randomDestination)
			{
				case 0:
				{
					// Random.Range with ints excludes the upper bound, so 0 pays 1525 to 2049 at
					// multiplier 1.
					currentJobMoney = 1500 + Random.Range(25, 550)*jobMoneyMultiplier;
					moneyOfferLabel.text = string.Format("Money offered: {0:C}", currentJobMoney);
				}
				break;
				
				case 1:
				{
					currentJobMoney = 1000 + Random.Range(25, 370)*jobMoneyMultiplier;
					moneyOfferLabel.text = string.Format("Money offered: {0:C}", currentJobMoney); 
				}
				break;
				
				case 2:
				{
					currentJobMoney = 500 + Random.Range(25, 320)*jobMoneyMultiplier;
					moneyOfferLabel.text = string.Format("Money offered: {0:C}", currentJobMoney);
				}
				break;
				
				case 3:
				{
					currentJobMoney = 300 + Random.Range(25, 170)*jobMoneyMultiplier;
					moneyOfferLabel.text = string.Format("Money offered: {0:C}", currentJobMoney);
				}
				break;
			}
			
			Debug.Log(currentJobMoney);
		}
	}
	
	public void DisplayMessageWindow (){
		messageWindow.SetActive(true);
		transferedMoneyLabel.text = string.Format("{0:C} has been transfered to your bank account.", currentJobMoney);
	}
	
	public void CloseMessageWindow (){
		messageWindow.SetActive(false);
	}
	
	/// <summary>
	/// Resetting offeredJobCount is what restores job offers after the cap is hit.
	/// </summary>
	public void trailerDelivered () {
		vunglePlayAdIfAvailable();
		onMission = false;
		offeredJobCount = 0;
		noMoreJobsLabel.SetActive(false);
		nextJobButton.SetActive(true);
		currentDestinationLabel.text = "Current destination: none";
		
		if (GameObject.Find("Destination 3D Label"))
		{
			GameObject.Find("Destination 3D Label").GetComponent<UILabel>().text = "No destination";
		}
		
		if (GameObject.Find("Truck And Trailer Icon"))
		{
			GameObject.Find("Truck And Trailer Icon").GetComponent<UITexture>().depth = -1;
		}
		
		// Money is kept as a saved int and flushed straight away so a crash does not lose the
		// payout.
		if (!PreviewLabs.PlayerPrefs.HasKey("careerMoney"))
		{
			PreviewLabs.PlayerPrefs.SetInt("careerMoney", currentJobMoney);
			PreviewLabs.PlayerPrefs.Flush();
		}
		else{
			PreviewLabs.PlayerPrefs.SetInt("careerMoney", PreviewLabs.PlayerPrefs.GetInt("careerMoney")+currentJobMoney);
			PreviewLabs.PlayerPrefs.Flush();
		}
		moneyLabel.text = string.Format("Money: {0:C}", PreviewLabs.PlayerPrefs.GetInt("careerMoney"));
		destinations[randomDestination].SetActive(false);
		// Removing the joint before destroying the trailer detaches it from the truck.
		Destroy(truck.transform.GetComponent("CharacterJoint"));
		Network.Destroy(networkTrailerMine);
		
		
	}
	
	public void trailerDestroyed()
	{
		onMission = false;
		currentDestinationLabel.text = "Current destination: none";
		
		if (GameObject.Find("Destination 3D Label"))
		{
			GameObject.Find("Destination 3D Label").GetComponent<UILabel>().text = "No destination";
		}
		
		if (GameObject.Find("Truck And Trailer Icon"))
		{
			GameObject.Find("Truck And Trailer Icon").GetComponent<UITexture>().depth = -1;
		}
		destinations[randomDestination].SetActive(false);
		Destroy(truck.transform.GetComponent("CharacterJoint"));
		Network.Destroy(networkTrailerMine);
		// Unlike a delivery, a lost trailer pays nothing and always shows an interstitial.
		HZInterstitialAd.show("default");
	}
	
	public void AcceptJob(){
		// The guard stops a second accept from spawning another trailer.
		if (!onMission){
			onMission = true;
			jobSelectionWindow.SetActive(false);
			currentDestinationLabel.text = "Current destination: " + destinations[randomDestination].name;
			
			if (GameObject.Find("Destination 3D Label"))
			{
				GameObject.Find("Destination 3D Label").GetComponent<UILabel>().text = destinations[randomDestination].name;
			}
			
			destinations[randomDestination].SetActive(true);
			// The trailer registers itself back here through NetworkTrailer.Start as
			// networkTrailerMine.
			Network.Instantiate(trailer, trailerSpawnPoint.transform.position, Quaternion.identity, 0);
		}
	}
	
	
	public void DisplayTrailerDestroyedWindow ()
	{
		trailerDestroyedWindow.SetActive(true);
	}
	
	public void HideTrailerDestroyedWindow ()
	{
		trailerDestroyedWindow.SetActive(false);
	}
		
	/// <summary>
	/// Same camera index order as NetworkTruck: 0 exterior, 1 and 2 rear, 3 interior.
	/// </summary>
	public void SetCamerasForUI (GameObject[] cameras){
    	playGUI.rearLeftCamera = cameras[1];
    	playGUI.rearRightCamera = cameras[2];
    	playGUI.interiorCamera = cameras[3].GetComponent<Camera>();
    	playGUI.exteriorCamera = cameras[0].GetComponent<Camera>();
	}
	
	public void vunglePlayAdIfAvailable (){
    	if (HZVideoAd.isAvailable("default"))
    	{
        	HZVideoAd.show("default");
    	}	
	}
 
}
