/*
 * Drives a menu scene with a two-image crossfading slideshow and two parallel vehicle-selection
 * flows, one for the small level and one for the huge level. Each flow shows career money, shows
 * price labels for locked vehicles, and then either buys the vehicle or stores the choice and
 * loads a scene. All state is shared through the PlayerPrefs keys careerMoney, ustruckunlocked,
 * supercarunlocked and selectedtruck. Purchases only unlock a vehicle; the player must press again
 * to load the level with it.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class OnlineSlideshowController : MonoBehaviour {
	
	private const string SKU_HUGE_LEVEL = "sku";
	
	/// <summary>
	/// Popups toggled by the close handlers at the end of the class.
	/// </summary>
	public GameObject loadingWindow;
	public GameObject appstoreNotConnectedWindow;
	public GameObject purchaseFailedWindow;
	public GameObject purchaseSuccessfulWindow;
	public GameObject smallLevelVehicleSelectionWindow;
	public GameObject hugeLevelVehicleSelectionWindow;
	
	/// <summary>
	/// Labels for the small-level window; the fields ending in 2 serve the huge-level window in the
	/// same way.
	/// </summary>
	public UILabel moneyLabel;
	public GameObject americanTruckPriceLabel;
	public GameObject supercarPriceLabel;
	
	public UILabel moneyLabel2;
	public GameObject americanTruckPriceLabel2;
	public GameObject supercarPriceLabel2;
	/// <summary>
	/// The two slideshow images. FinishedTweeing brings dve forward, and FinishedTweeingSecond
	/// brings ena forward.
	/// </summary>
	public GameObject ena;
	public GameObject dve;
	
	// Use this for initialization
	void Start () {

	}
	
	// Called when another spot image has finished tweening, depth has been set to 1
	public void FinishedTweeing(){
		// UITweener.current is the tweener whose finish triggered this call. Its image drops
		// behind at full opacity so it stays visible under the next fade.
		UITweener.current.GetComponent<UITexture>().depth = 1;
		UITweener.current.GetComponent<UITexture>().alpha = 1.0f;
		
		dve.GetComponent<UITexture>().depth = 2; // Bring to front
		// ResetToBeginning returns the fade to its start value, so each pass replays the whole
		// fade instead of jumping to its end state.
		dve.GetComponent<TweenAlpha>().ResetToBeginning();
		dve.GetComponent<TweenAlpha>().enabled = true;  // Enable this or else it won't fade
		dve.GetComponent<TweenAlpha>().PlayForward();
	}
	
	/// <summary>
	/// Same handoff as FinishedTweeing, with ena as the image brought forward.
	/// </summary>
	public void FinishedTweeingSecond(){
		UITweener.current.GetComponent<UITexture>().depth = 1;
		UITweener.current.GetComponent<UITexture>().alpha = 1.0f;
		
		ena.GetComponent<UITexture>().depth = 2; // Bring to front
		ena.GetComponent<TweenAlpha>().ResetToBeginning();
		ena.GetComponent<TweenAlpha>().enabled = true;  // Enable this or else it won't fade
		ena.GetComponent<TweenAlpha>().PlayForward();
	}
	
	/// <summary>
	/// Fills and opens the huge-level selection window from stored prefs. A missing careerMoney key
	/// shows as zero, and {0:C} formats the amount in the current culture's currency.
	/// </summary>
	public void HugeLevelPressed(){
		
		// Show them the money they have.
		if (!PlayerPrefs.HasKey("careerMoney"))
			moneyLabel2.text = string.Format("Career money: {0:C}", 0);
		else
			moneyLabel2.text = string.Format("Career money: {0:C}", PlayerPrefs.GetInt("careerMoney"));
		
		// By default they don't have the trucks unlocked, activate the purchase options
		if(PlayerPrefs.HasKey("ustruckunlocked"))
			americanTruckPriceLabel2.SetActive(false);
		else
			americanTruckPriceLabel2.SetActive(true);			
		
		// Only the presence of the key counts as unlocked; its stored value is never read.
		if(PlayerPrefs.HasKey("supercarunlocked"))
			supercarPriceLabel2.SetActive(false);
		else
			supercarPriceLabel2.SetActive(true);	
		
		hugeLevelVehicleSelectionWindow.SetActive(true);			
	}
	
	/// <summary>
	/// The European truck needs no unlock. selectedtruck is flushed before the scene load so the
	/// choice persists across the change.
	/// </summary>
	public void HugeLevelTruckEuropeanSelected(){
		PlayerPrefs.SetInt("selectedtruck", 0);
	    PlayerPrefs.Flush();
		
		Application.LoadLevel("OnlineCity");		
	}
	
	/// <summary>
	/// Selection codes are 0 European, 1 American and 2 supercar. A locked truck is bought instead
	/// of loaded: with careerMoney 300000, a press leaves 50000 and marks the truck unlocked, and a
	/// second press loads the level. With no careerMoney key, the press does nothing.
	/// </summary>
	public void HugeLevelTruckAmericanSelected(){
		if (PlayerPrefs.HasKey("ustruckunlocked"))
		{
			PlayerPrefs.SetInt("selectedtruck", 1);
		    PlayerPrefs.Flush();
				
			Application.LoadLevel("OnlineCity");
		}
		else if(PlayerPrefs.HasKey("careerMoney")) 
		{
			if (PlayerPrefs.GetInt("careerMoney") >= 250000) // 250.000
			{
				PlayerPrefs.SetInt("careerMoney", PlayerPrefs.GetInt("careerMoney") - 250000);
				PlayerPrefs.SetBool("ustruckunlocked", true);
				PlayerPrefs.Flush();
				
				americanTruckPriceLabel2.GetComponent<UILabel>().text = "PURCHASED!";
			}
			else 
			{
				americanTruckPriceLabel2.GetComponent<UILabel>().text = "NOT ENOUGH MONEY!";
			}
		}
		
	}
		
	/// <summary>
	/// Same buy-or-load flow as the American truck, at price 350000 and code 2. For example, 349999
	/// shows NOT ENOUGH MONEY! and deducts nothing.
	/// </summary>
	public void HugeLevelSupercarSelected(){
		
		if (PlayerPrefs.HasKey("supercarunlocked"))
		{
			PlayerPrefs.SetInt("selectedtruck", 2);
		    PlayerPrefs.Flush();
				
			Application.LoadLevel("OnlineCity");
		}
		else if(PlayerPrefs.HasKey("careerMoney")) 
		{
			if (PlayerPrefs.GetInt("careerMoney") >= 350000) // 350.000
			{
				PlayerPrefs.SetInt("careerMoney", PlayerPrefs.GetInt("careerMoney") - 350000);
				PlayerPrefs.SetBool("supercarunlocked", true);
				PlayerPrefs.Flush();
				
				supercarPriceLabel2.GetComponent<UILabel>().text = "PURCHASED!";
			}
			else 
			{
				supercarPriceLabel2.GetComponent<UILabel>().text = "NOT ENOUGH MONEY!";
			}
		}
	}
	
	/// <summary>
	/// Same as HugeLevelPressed, but it fills the unsuffixed labels and opens the small-level
	/// window.
	/// </summary>
	public void SmallLevelPressed(){
		// Show them the money they have.
		if (!PlayerPrefs.HasKey("careerMoney"))
			moneyLabel.text = string.Format("Career money: {0:C}", 0);
		else
			moneyLabel.text = string.Format("Career money: {0:C}", PlayerPrefs.GetInt("careerMoney"));
		
		// By default they don't have the trucks unlocked, activate the purchase options
		if(PlayerPrefs.HasKey("ustruckunlocked"))
			americanTruckPriceLabel.SetActive(false);
		else
			americanTruckPriceLabel.SetActive(true);			
		
		if(PlayerPrefs.HasKey("supercarunlocked"))
			supercarPriceLabel.SetActive(false);
		else
			supercarPriceLabel.SetActive(true);	
		
		smallLevelVehicleSelectionWindow.SetActive(true);		
	}
	
	/// <summary>
	/// The small-level handlers load the Online scene instead of OnlineCity; otherwise they match
	/// their huge-level counterparts.
	/// </summary>
	public void SmallLevelTruckEuropeanSelected(){
		PlayerPrefs.SetInt("selectedtruck", 0);
	    PlayerPrefs.Flush();
		
		Application.LoadLevel("Online");		
	}
	
	public void SmallLevelTruckAmericanSelected(){
		if (PlayerPrefs.HasKey("ustruckunlocked"))
		{
			PlayerPrefs.SetInt("selectedtruck", 1);
		    PlayerPrefs.Flush();
				
			Application.LoadLevel("Online");
		}
		else if(PlayerPrefs.HasKey("careerMoney")) 
		{
			if (PlayerPrefs.GetInt("careerMoney") >= 250000) // 250.000
			{
				PlayerPrefs.SetInt("careerMoney", PlayerPrefs.GetInt("careerMoney") - 250000);
				PlayerPrefs.SetBool("ustruckunlocked", true);
				PlayerPrefs.Flush();
				
				americanTruckPriceLabel.GetComponent<UILabel>().text = "PURCHASED!";
			}
			else 
			{
				americanTruckPriceLabel.GetComponent<UILabel>().text = "NOT ENOUGH MONEY!";
			}
		}
		
	}
	
	public void SmallLevelSupercarSelected(){
		
		if (PlayerPrefs.HasKey("supercarunlocked"))
		{
			PlayerPrefs.SetInt("selectedtruck", 2);
		    PlayerPrefs.Flush();
				
			Application.LoadLevel("Online");
		}
		else if(PlayerPrefs.HasKey("careerMoney")) 
		{
			if (PlayerPrefs.GetInt("careerMoney") >= 350000) // 350.000
			{
				PlayerPrefs.SetInt("careerMoney", PlayerPrefs.GetInt("careerMoney") - 350000);
				PlayerPrefs.SetBool("supercarunlocked", true);
				PlayerPrefs.Flush();
				
				supercarPriceLabel.GetComponent<UILabel>().text = "PURCHASED";
			}
			else 
			{
				supercarPriceLabel.GetComponent<UILabel>().text = "NOT ENOUGH MONEY!";
			}
		}
	}
	
	/// <summary>
	/// Plain scene switches that store no state.
	/// </summary>
	public void TrainingChallengePressed(){
		Application.LoadLevel("LevelSelect");
	}
	
	public void BackToMainMenuPressed(){
		 Application.LoadLevel("MainMenu");
	}
	
	/// <summary>
	/// Closing either error popup hides it and shows loadingWindow again.
	/// </summary>
	public void CloseNotConnectedWindow(){
		 appstoreNotConnectedWindow.SetActive(false);
		loadingWindow.SetActive(true);
	}
	
	public void ClosePurchaseFailedWindow(){
		 purchaseFailedWindow.SetActive(false);
		loadingWindow.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
