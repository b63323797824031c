/*
 * Drives the online main menu. Start sets up rewarded-video ads, seeds the steering setting and
 * picks the SD or HD toolkit and font by screen width before showing the menu root. Button
 * callbacks open help, load the level-select scene behind a loading image, and build an options
 * panel and a scores overlay on first use. Later uses reuse those widgets by toggling their hidden
 * flags. Settings and career money live in the aliased PlayerPrefs: option changes are flushed
 * when Save is pressed, and ad rewards are flushed at once.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class OnlineMainMenuGUI : MonoBehaviour {
	
	public GameObject rewardWindow;

	public GameObject helpWindow;

	public GameObject UIRoot;

	public RestorePurchasesController restorePurchaseController;

	public UIToolkit uiToolkitSD;

	public UIToolkit uiToolkitHD;

	public GUITexture loadingScreenSD;

	public GUITexture loadingScreenHD;

	public GameObject objectZaUI;

	public Camera mainCamera;

	public UIToolkit textToolkit;

	public UIToolkit textToolkitHD;

	private UIVerticalPanel panel;
	
	private UIText text;

	private UITextInstance unitsText;
	
	private UITextInstance steerText;

	private UITextInstance controlTypeText;
	
	private UITextInstance saveText;

	private UITextInstance restorePurchasesText;

	private UITextInstance scorelvl1;
	private UITextInstance scorelvl2;
	private UITextInstance scorelvl3;
	private UITextInstance scorelvl4;
	private UITextInstance scorelvl5;
	private UITextInstance scorelvl6;
	private UITextInstance scorelvl7;
	private UITextInstance scorelvl8;
	private UITextInstance scorelvl9;

	private UIButtonNGUI closeScores;
	private UITextInstance closeScoresText;

	private bool scoresOpened = false;
	private bool scoresExists = false;
	
	/// <summary>
	/// Together with optionsMenuExists this gives three states: never built, built and shown, and
	/// built and hidden. optionsPressed acts on the first and last, and saveButtonPressed returns
	/// the menu to the last.
	/// </summary>
	private bool optionsMenuOpened = false;
	
	private bool optionsMenuExists = false;

	private UIToolkit uiQualityChanger;

	private void Start()
	{

		HeyzapAds.start( "YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS );

		// The listener receives each ad state as a string; the checks are independent ifs, so only
		// the branch whose string matches does anything.
		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) { 
			if (adState.Equals("show")) {
				//Ad showed
			}
			if (adState.Equals("hide")) {
				//Ad dismissed. Sets state to fetch, call fetch to make available.
			}
			if (adState.Equals("click")) {
				//Ad clicked.
			}
			if (adState.Equals("failed")) {			
				//Ad failed. Only called if there is a user-facing error.
			}
			if (adState.Equals("available")) {
				//Ad available.
			}
			if (adState.Equals("fetch_failed")) {
				//First call of fetch failed. Ad will not be returned. 
				HZIncentivizedAd.fetch();
			}		
			// After a full view another ad is fetched so a new one is ready, and 500 is credited.
			// A missing careerMoney key starts it at 500; otherwise 1200 becomes 1700. It is
			// flushed here rather than waiting for the options Save.
			if (adState.Equals("incentivized_result_complete")) {
				//User watched complete ad.
				HZIncentivizedAd.fetch();

				if (!PlayerPrefs.HasKey("careerMoney"))
				{
					PlayerPrefs.SetInt("careerMoney", 500);
				}
				else
				{
					PlayerPrefs.SetInt("careerMoney", PlayerPrefs.GetInt("careerMoney") + 500);
				}
				PlayerPrefs.Flush();
				rewardWindow.SetActive(true);
			}			
			if (adState.Equals("incentivized_result_incomplete")) {
				//User did not watch complete ad.
				HZIncentivizedAd.fetch();
			}	
		};
		
		HZIncentivizedAd.setDisplayListener( listener );

		// Optional - call fetch to load and cache the Ad. 
		// Returned Ads can be shown at a later timepoint. 
		HZIncentivizedAd.fetch("default");
		// Time.timeScale carries across scene loads, so it is set back to 1 in case the previous
		// scene left it changed.
		Time.timeScale = 1;
		
		// Start seeds steerSens with 1 (Fastest), so the options panel's default-of-5 branch runs
		// only if the key is missing when the panel is built.
		if (!PlayerPrefs.HasKey("steerSens"))
		{
			PlayerPrefs.SetInt("steerSens", 1);
			PlayerPrefs.Flush();
		}

		
		if (Screen.width <= 480)
		{
			uiQualityChanger = uiToolkitSD;
			text = new UIText(textToolkit, "arialfont", "arialfont.png");	
		}	
		else
		{
			uiQualityChanger = uiToolkitHD;
			text = new UIText(textToolkitHD, "arialfont2x", "arialfont.png");	
		}

		// Both loading images start hidden; drivePressed enables again only the one that matches
		// the screen width.
		loadingScreenSD.enabled = false;
		loadingScreenHD.enabled = false;
		
		UIRoot.SetActive(true);
	}

	public void openHelpWindow()
	{
		helpWindow.SetActive (true);
	}

	public void closeHelpWindow()
	{
		helpWindow.SetActive (false);
	}
	
	public void drivePressed(UIButtonNGUI button)
	{
		// The menu object and UI root are hidden and the loading image is shown before the
		// level-select scene is requested.
		objectZaUI.SetActive(false);
		if (Screen.width <= 480)			
			loadingScreenSD.enabled = true;
		else
			loadingScreenHD.enabled = true;
		UIRoot.SetActive(false);
		Application.LoadLevel("OnlineLevelSelect");
		
	}

	public void optionsPressed(UIButtonNGUI button)
	{
		// If the options menu hasn't been created yet then create the window and text and display them
		if (!optionsMenuOpened && !optionsMenuExists)
		{
			
			panel = UIVerticalPanel.create( uiQualityChanger, "Truckerz Window Panel Top.png" , "Truckerz Window Panel Middle.png", "Truckerz Window Panel Middle.png");
			panel.edgeInsets = new UIEdgeInsets(15,17,15,10);
			panel.spacing = 10;			

			UIButtonNGUI unitsButton = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
			unitsButton.onTouchUpInside += unitsButtonPressed;
			
			UIButtonNGUI steerButton = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
			steerButton.onTouchUpInside += steeringWheelSensPressed;

			UIButtonNGUI controlTypeButton = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
			controlTypeButton.onTouchUpInside += controlTypePressed;
			
			UIButtonNGUI saveButton = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
			saveButton.onTouchUpInside += saveButtonPressed;


			// Each label is parented to its button and centered on it. Its text then comes from
			// the stored setting, or from a default that is also written to PlayerPrefs.
			controlTypeText = text.addTextInstance("Steer By: ", 0, 0);
			controlTypeText.textScale = 0.5f;
			controlTypeText.parentUIObject = controlTypeButton;
			controlTypeText.positionCenter();
			controlTypeText.hidden = false;
			
			if (PlayerPrefs.HasKey("controlType"))
			{
				// Values other than 0 and 1 match no case, and the label stays "Steer By: ".
				switch (PlayerPrefs.GetInt("controlType"))
				{
				case 0:
					//tilt	
					controlTypeText.text = "Steer By: Tilt";	
					break;
				case 1:
					//touch
					controlTypeText.text = "Steer By: Touch";
					break;
				}
			}
			
			else
			{
				// Default on tilt
				PlayerPrefs.SetInt("controlType", 0);
				controlTypeText.text = "Steer By: Tilt";
			}


			// This button drives the metric/imperial units setting; nothing here touches sound.
			unitsText = text.addTextInstance("Sounds: Enabled", 0, 0);
			unitsText.textScale = 0.5f;
			unitsText.parentUIObject = unitsButton;
			unitsText.positionCenter();
			unitsText.hidden = false;

			if (PlayerPrefs.HasKey("units"))
			{
				unitsText.text = PlayerPrefs.GetBool("units") ? "Units: Metric" : "Units: Imperial" ;
			}	
			else
			{
				// Default to metric units
				PlayerPrefs.SetBool("units", true);
				unitsText.text =	"Units: Metric";
			}

			
			steerText = text.addTextInstance("Steering: Fast", 0, 0);
			steerText.textScale = 0.5f;
			steerText.parentUIObject = steerButton;
			steerText.positionCenter();
			steerText.hidden = false;
			
			if (PlayerPrefs.HasKey("steerSens"))
			{
				// Sensitivity is stored as 20, 10, 5, 3 or 1, from slowest to fastest. Any other
				// number matches no case and leaves the initial "Steering: Fast" label.
				switch(PlayerPrefs.GetInt("steerSens"))
				{
				case 20:
					steerText.text = "Steering: Slowest";
					break;
				case 10:
					steerText.text = "Steering: Slow";
					break;
				case 5:
					steerText.text = "Steering: Normal";
					break;
				case 3:
					steerText.text = "Steering: Fast";
					break;
				case 1:
					steerText.text = "Steering: Fastest";
					break;
				}

			}	
			else
			{
				// Default steering is normal
				PlayerPrefs.SetInt("steerSens", 5);				
				steerText.text = "Steering: Normal";
			}
			
			saveText = text.addTextInstance("Save", 0, 0);
			saveText.textScale = 0.5f;
			saveText.parentUIObject = saveButton;
			saveText.positionCenter();
			saveText.hidden = false;

			panel.addChild(unitsButton);
			panel.addChild(steerButton);
			panel.addChild(controlTypeButton);
			panel.addChild(saveButton);

			panel.positionFromTopRight(0.25f, 0.05f);
			
			optionsMenuOpened = true;
			optionsMenuExists = true;	
		}
		
		else if (optionsMenuExists && !optionsMenuOpened)
		{
			panel.hidden = false;
			unitsText.hidden = false;
			steerText.hidden = false;
			controlTypeText.hidden = false;
			saveText.hidden = false;

			optionsMenuOpened = true;
		}
		
	}
	
	private void scoresPressed(UIButtonNGUI button)
	{
		// The main camera is off while scores are shown; closeScoresPressed turns it back on.
		mainCamera.enabled = false;
		// Create windows and text
		if (!scoresExists && !scoresOpened)
		{
			// Each line reads scorelvlNfloat as seconds with two decimals, so 83.456 becomes
			// "Level 1: 83.46 seconds"; a missing key gives "not completed". Line N is placed at
			// (N-1) times the first line's height.
			scorelvl1 = text.addTextInstance((PlayerPrefs.HasKey("scorelvl1float") ? "Level 1: " + PlayerPrefs.GetFloat("scorelvl1float").ToString("F2") + " seconds": "Level 1 not completed"), 0, 0, 0.7f);
			scorelvl2 = text.addTextInstance((PlayerPrefs.HasKey("scorelvl2float") ? "Level 2: " + PlayerPrefs.GetFloat("scorelvl2float").ToString("F2") + " seconds": "Level 2 not completed"), 0, 0, 0.7f);
			scorelvl2.yPos = scorelvl1.height;
			scorelvl3 = text.addTextInstance((PlayerPrefs.HasKey("scorelvl3float") ? "Level 3: " + PlayerPrefs.GetFloat("scorelvl3float").ToString("F2") + " seconds": "Level 3 not completed"), 0, 0, 0.7f);
			scorelvl3.yPos = scorelvl1.height * 2;
			scorelvl4 = text.addTextInstance((PlayerPrefs.HasKey("scorelvl4float") ? "Level 4: " + PlayerPrefs.GetFloat("scorelvl4float").ToString("F2") + " seconds": "Level 4 not completed"), 0, 0, 0.7f);
			scorelvl4.yPos = scorelvl1.height * 3;
			scorelvl5 = text.addTextInstance((PlayerPrefs.HasKey("scorelvl5float") ? "Level 5: " + PlayerPrefs.GetFloat("scorelvl5float").ToString("F2") + " seconds": "Level 5 not completed"), 0, 0, 0.7f);
			scorelvl5.yPos = scorelvl1.height * 4;
			scorelvl6 = text.addTextInstance((PlayerPrefs.HasKey("scorelvl6float") ? "Level 6: " + PlayerPrefs.GetFloat("scorelvl6float").ToString("F2") + " seconds": "Level 6 not completed"), 0, 0, 0.7f);
			scorelvl6.yPos = scorelvl1.height * 5;
			scorelvl7 = text.addTextInstance((PlayerPrefs.HasKey("scorelvl7float") ? "Level 7: " + PlayerPrefs.GetFloat("scorelvl7float").ToString("F2") + " seconds": "Level 7 not completed"), 0, 0, 0.7f);
			scorelvl7.yPos = scorelvl1.height * 6;
			scorelvl8 = text.addTextInstance((PlayerPrefs.HasKey("scorelvl8float") ? "Level 8: " + PlayerPrefs.GetFloat("scorelvl8float").ToString("F2") + " seconds": "Level 8 not completed"), 0, 0, 0.7f);
			scorelvl8.yPos = scorelvl1.height * 7;
			scorelvl9 = text.addTextInstance((PlayerPrefs.HasKey("scorelvl9float") ? "Level 9: " + PlayerPrefs.GetFloat("scorelvl9float").ToString("F2") + " seconds": "Level 9 not completed"), 0, 0, 0.7f);
			scorelvl9.yPos = scorelvl1.height * 8;	

			closeScores = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
			closeScores.onTouchUpInside += closeScoresPressed;
			closeScores.positionFromBottom(0.2f);
			
			closeScoresText = text.addTextInstance ("Close", 0, 0, 0.5f);
			closeScoresText.depth = 0;
			closeScoresText.parentUIObject = closeScores;
			closeScoresText.positionCenter ();
			
			scoresExists = true;
		}
		else if (scoresExists && !scoresOpened)
		{
			mainCamera.enabled = false;
			scorelvl1.hidden = false;
			scorelvl2.hidden = false;
			scorelvl3.hidden = false;
			scorelvl4.hidden = false;
			scorelvl5.hidden = false;
			scorelvl6.hidden = false;
			scorelvl7.hidden = false;
			scorelvl8.hidden = false;
			scorelvl9.hidden = false;
			
			closeScores.hidden = false;
			closeScoresText.hidden = false;
		}	
	}

	private void closeScoresPressed(UIButtonNGUI button)
	{
		// Hides every score widget and restores the main camera; the widgets stay allocated so
		// scoresPressed can show them again.
		mainCamera.enabled = true;
		scorelvl1.hidden = true;
		scorelvl2.hidden = true;
		scorelvl3.hidden = true;
		scorelvl4.hidden = true;
		scorelvl5.hidden = true;
		scorelvl6.hidden = true;
		scorelvl7.hidden = true;
		scorelvl8.hidden = true;
		scorelvl9.hidden = true;
		
		closeScores.hidden = true;
		closeScoresText.hidden = true;
	}

	private void unitsButtonPressed(UIButtonNGUI button)
	{
		// Flips the stored bool and relabels from the new value; the change is flushed when Save
		// is pressed.
		PlayerPrefs.SetBool("units", !PlayerPrefs.GetBool("units"));
		unitsText.text = PlayerPrefs.GetBool("units") ? "Units: Metric" : "Units: Imperial" ;
	}
	
	private void steeringWheelSensPressed(UIButtonNGUI button)
	{

		// Each press steps one notch faster and wraps around: 20 to 10 to 5 to 3 to 1 and back to
		// 20. In each case the label ends on the new setting's name. A stored value outside this
		// set matches no case, and nothing changes.
		switch(PlayerPrefs.GetInt("steerSens"))
		{
			//slowest
		case 20:
			steerText.text = "Steering: Slowest";
			PlayerPrefs.SetInt("steerSens", 10);
			steerText.text = "Steering: Slow";
			break;
			//slow
		case 10:
			steerText.text = "Steering: Slow";
			PlayerPrefs.SetInt("steerSens", 5);
			steerText.text = "Steering: Normal";
			break;
			//normal
		case 5:
			steerText.text = "Steering: Normal";
			PlayerPrefs.SetInt("steerSens", 3);
			steerText.text = "Steering: Fast";
			break;
			//fast
		case 3: 
			steerText.text = "Steering: Fast";
			PlayerPrefs.SetInt("steerSens", 1);
			steerText.text = "Steering: Fastest";
			break;
			//fastest
		case 1:
			steerText.text = "Steering: Fastest";
			PlayerPrefs.SetInt("steerSens", 20);
			steerText.text = "Steering: Slowest";
			break;
		};
	}

	private void controlTypePressed(UIButtonNGUI button)
	{
		// Toggles between 0 (tilt) and 1 (touch); any other stored value matches no case and is
		// left as it is.
		switch(PlayerPrefs.GetInt("controlType"))
		{
		case 0:
			controlTypeText.text = "Steer By: Tilt";
			PlayerPrefs.SetInt("controlType", 1);
			controlTypeText.text = "Steer By: Touch";
			break;	

		case 1:
			controlTypeText.text = "Steer By: Touch";
			PlayerPrefs.SetInt("controlType", 0);
			controlTypeText.text = "Steer By: Tilt";
			break;
		};
	}
	
	private void saveButtonPressed(UIButtonNGUI button)
	{
		// Hides the panel and its labels, and clears optionsMenuOpened so the next optionsPressed
		// shows the panel again instead of rebuilding it. Flush then writes out the units,
		// steering and control-type changes made in the meantime.
		panel.hidden = true;
		unitsText.hidden = true;
		steerText.hidden = true;
		controlTypeText.hidden = true;
		saveText.hidden = true;

		optionsMenuOpened = false;
		PlayerPrefs.Flush();
	}
	
	
	private void restorePurchasesButtonPressed(UIButtonNGUI button)
	{
		restorePurchaseController.RestorePurchase();
	}
	
	public void fbPressed()
	{		
		Application.OpenURL("http://facebook.com/BraroMex");	
	}

	public void hideRewardWindow()
	{
		rewardWindow.SetActive(false);
	}

	public void playAd()
	{
		HZInterstitialAd.show();
	}

	public void playIncentivizedAd()
	{
		// The rewarded ad is shown only when one has been fetched and is ready; otherwise the
		// press does nothing. The reward is granted by the listener set up in Start.
		if (HZIncentivizedAd.isAvailable()) {			
			HZIncentivizedAd.show();
		}
	}
}
