/*
 * Builds the main menu's touch UI at startup and handles its buttons: Drive switches to the
 * level-select scene, Options opens a settings panel, and Scores lists stored best times. Start
 * picks the SD or HD toolkit and font by screen width, then lays out the buttons and a column of
 * container sprites using a layout chosen by exact width. Settings live in PreviewLabs.PlayerPrefs
 * under the keys steerSens, controlType and units. The option handlers write them, and
 * saveButtonPressed calls Flush as it hides the panel. The options and scores views are built on
 * the first press and afterwards hidden and shown again, tracked by their Exists and Opened flags.
 */
using UnityEngine;

public class GUIMainMenu : MonoBehaviour {
	/// <summary>
	/// Used by the Restore Purchases button, which calls its RestorePurchase.
	/// </summary>
	public RestorePurchasesController restorePurchaseController;
	
	public UIToolkit uiToolkitSD;
	public UIToolkit uiToolkitHD;
	/// <summary>
	/// Options panel; null until the first Options press builds it, so saveButtonPressed and the
	/// reshow branch of optionsPressed depend on that first press.
	/// </summary>
	UIVerticalPanel panel;
	public GUITexture loadingScreenSD;
	public GUITexture loadingScreenHD;
	/// <summary>
	/// Deactivated when Drive is pressed, just before a loading screen is enabled.
	/// </summary>
	public GameObject objectZaUI;
	public Camera mainCamera;
	public UIToolkit textToolkit;
	public UIToolkit textToolkitHD;
	/// <summary>
	/// Font renderer that every label in this menu is added to; Start chooses it to match the
	/// toolkit.
	/// </summary>
	UIText text;
	UITextInstance unitsText;
	UITextInstance steerText;
	UITextInstance controlTypeText;
	UITextInstance saveText;
	UITextInstance restorePurchasesText;
	/// <summary>
	/// optionsMenuOpened tracks whether the panel is showing, and optionsMenuExists whether it has
	/// been built; optionsPressed acts on the combination of the two.
	/// </summary>
	bool optionsMenuOpened = false;
	bool optionsMenuExists = false;
	UITextInstance scorelvl1;
	UITextInstance scorelvl2;
	UITextInstance scorelvl3;
	UITextInstance scorelvl4;
	UITextInstance scorelvl5;
	UITextInstance scorelvl6;
	UITextInstance scorelvl7;
	UITextInstance scorelvl8;
	UITextInstance scorelvl9;
	UIButtonNGUI closeScores;
	UITextInstance closeScoresText;
	/// <summary>
	/// scoresExists is set when the score labels are first built, so later presses reuse them
	/// instead of creating new ones.
	/// </summary>
	bool scoresOpened = false;
	bool scoresExists = false;
	/// <summary>
	/// Toolkit chosen in Start: SD at widths up to 480, otherwise HD. Every button, sprite and
	/// panel outside the 480 layout is created on it.
	/// </summary>
	UIToolkit uiQualityChanger;

	// Use this for initialization
	void Start () {
		// Time.timeScale is global and carries over scene loads, so this makes the menu run at
		// normal speed whatever scale a previous scene left.
		Time.timeScale = 1f;
		// On first launch, seeds steerSens with 1, the Fastest step in the steering cycle, and
		// flushes it at once so the key is present when the Options panel reads it.
		if (!PreviewLabs.PlayerPrefs.HasKey("steerSens"))
		{
			PreviewLabs.PlayerPrefs.SetInt("steerSens", 1);
			PreviewLabs.PlayerPrefs.Flush();
		}
		// Widths up to 480 get the SD toolkit and the 1x font; larger screens get the HD toolkit
		// and the 2x font.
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
		// Both loading screens start hidden; drivePressed enables the one that matches the quality
		// chosen above.
		loadingScreenSD.enabled = false;
		loadingScreenHD.enabled = false;
		// Layout is matched on exact width, so a 480 screen gets this branch while narrower SD
		// screens fall through to the last branch.
		if (Screen.width == 480)
		{
			// This branch places its buttons on UI.firstToolkit rather than on uiQualityChanger.
			UIButtonNGUI drive = UIButtonNGUI.create(UI.firstToolkit, "Drive_Button.png", "Drive_Down_Button.png", 0, 0, 0);
			drive.positionFromBottomLeft(0.02f, 0.33f);
			drive.onTouchUpInside += drivePressed;
			
			
			UIButtonNGUI options = UIButtonNGUI.create(UI.firstToolkit, "Options_Button.png", "Options_Down_Button.png", 0, 0, 0);
			options.positionFromBottomLeft(0.02f, 0f);
			options.onTouchUpInside += optionsPressed;
			
			UIButtonNGUI scores = UIButtonNGUI.create(UI.firstToolkit, "Scores_Button.png", "Scores_Down_Button.png", 0, 0, 0);
			scores.positionFromBottomLeft(0.02f, 0.65f);
			scores.onTouchUpInside += scoresPressed;
		
			// Fifteen container sprites stacked 34 px apart, 130 px from the right edge; the last
			// one (i = 14) sits 476 px up.
			for (int i = 0; i < 15; i++)
			{
				UISpriteNGUI container_tmp = UI.firstToolkit.addSprite("Button_Container.png", 0, 0, 1);
				container_tmp.pixelsFromRight(130, i * 34);
			}
		}
		else if (Screen.width == 960)
		{
			UIButtonNGUI drive = UIButtonNGUI.create(uiQualityChanger, "Drive_Button.png", "Drive_Down_Button.png", 0, 0, 0);
			drive.positionFromBottomLeft(0.02f, 0.33f);
			drive.onTouchUpInside += drivePressed;
			
			
			UIButtonNGUI options = UIButtonNGUI.create(uiQualityChanger, "Options_Button.png", "Options_Down_Button.png", 0, 0, 0);
			options.positionFromBottomLeft(0.02f, 0f);
			options.onTouchUpInside += optionsPressed;
			
			UIButtonNGUI scores = UIButtonNGUI.create(uiQualityChanger, "Scores_Button.png", "Scores_Down_Button.png", 0, 0, 0);
			scores.positionFromBottomLeft(0.02f, 0.65f);
			scores.onTouchUpInside += scoresPressed;
			
			// Eighteen sprites from i = -1 to 16 in 0.063 steps; offsets run from -0.053 to 1.018,
			// so the column overruns both screen edges.
			for (int i = -1; i < 17; i++)
			{
				UISpriteNGUI container_tmp = uiQualityChanger.addSprite("Button_Container.png", 0, 0, 1);
				container_tmp.positionFromBottomLeft(0f, 0.01f + i*0.063f);
			}
		}
		else if (Screen.width == 1136)
		{
			UIButtonNGUI drive = UIButtonNGUI.create(uiQualityChanger, "Drive_Button.png", "Drive_Down_Button.png", 0, 0, 0);
			drive.positionFromBottomLeft(0.02f, 0.33f);
			drive.onTouchUpInside += drivePressed;
			
			
			UIButtonNGUI options = UIButtonNGUI.create(uiQualityChanger, "Options_Button.png", "Options_Down_Button.png", 0, 0, 0);
			options.positionFromBottomLeft(0.02f, 0f);
			options.onTouchUpInside += optionsPressed;
			
			UIButtonNGUI scores = UIButtonNGUI.create(uiQualityChanger, "Scores_Button.png", "Scores_Down_Button.png", 0, 0, 0);
			scores.positionFromBottomLeft(0.02f, 0.65f);
			scores.onTouchUpInside += scoresPressed;
			
			// Same column with a 0.05999 step: i = -1 gives -0.04999, and i = 16 gives about
			// 0.970.
			for (int i = -1; i < 17; i++)
			{
				UISpriteNGUI container_tmp = uiQualityChanger.addSprite("Button_Container.png", 0, 0, 1);
				container_tmp.positionFromBottomLeft(0f, 0.01f + i*0.05999f);
			}
		}
		else if (Screen.width == 2048)
		{
			UIButtonNGUI drive = UIButtonNGUI.create(uiQualityChanger, "Drive_Button.png", "Drive_Down_Button.png", 0, 0, 0);
			// At 2048, Drive uses a bottom anchor and Scores a bottom-right anchor, instead of the
			// bottom-left fractions used by the smaller layouts.
			drive.positionFromBottom(0.02f, 0f);
			drive.onTouchUpInside += drivePressed;
			
			
			UIButtonNGUI options = UIButtonNGUI.create(uiQualityChanger, "Options_Button.png", "Options_Down_Button.png", 0, 0, 0);
			options.positionFromBottomLeft(0.02f, 0f);
			options.onTouchUpInside += optionsPressed;
			
			UIButtonNGUI scores = UIButtonNGUI.create(uiQualityChanger, "Scores_Button.png", "Scores_Down_Button.png", 0, 0, 0);
			scores.positionFromBottomRight(0.02f, 0f);
			scores.onTouchUpInside += scoresPressed;
			
			// 0.1f*i/10 equals 0.01*i, so the 100 sprites step from 0 to 0.99 of the height; for
			// example, i = 50 lands at 0.5.
			for (int i = 0; i < 100; i++)
			{
				UISpriteNGUI container_tmp = uiQualityChanger.addSprite("Button_Container.png", 0, 0, 1);
				container_tmp.positionFromBottomLeft(0.01f, 0f + 0.1f*i/10);
			}
		}
		else
		{
			// Fallback for every other width, including SD screens narrower than 480. It matches
			// the 2048 layout, except that the column sits at x 0 and the screen size is logged.
			UIButtonNGUI drive = UIButtonNGUI.create(uiQualityChanger, "Drive_Button.png", "Drive_Down_Button.png", 0, 0, 0);
			drive.positionFromBottom(0.02f, 0f);
			drive.onTouchUpInside += drivePressed;
			
			
			UIButtonNGUI options = UIButtonNGUI.create(uiQualityChanger, "Options_Button.png", "Options_Down_Button.png", 0, 0, 0);
			options.positionFromBottomLeft(0.02f, 0f);
			options.onTouchUpInside += optionsPressed;
			
			UIButtonNGUI scores = UIButtonNGUI.create(uiQualityChanger, "Scores_Button.png", "Scores_Down_Button.png", 0, 0, 0);
			scores.positionFromBottomRight(0.02f, 0f);
			scores.onTouchUpInside += scoresPressed;

			Debug.Log(Screen.height);
			Debug.Log(Screen.width);
			for (int i = 0; i < 100; i++)
				{
				UISpriteNGUI container_tmp = uiQualityChanger.addSprite("Button_Container.png", 0, 0, 1);
				container_tmp.positionFromBottomLeft(0f, 0f + 0.1f*i/10);
			}
		}
	}

	/// <summary>
	/// Hides the menu object, enables the loading image that matches the Start quality test, and
	/// then loads the level-select scene.
	/// </summary>
	void drivePressed(UIButtonNGUI button)
	{
		objectZaUI.SetActive(false);
		if (Screen.width <= 480)
		{
			loadingScreenSD.enabled = true;
		}
		else
		{
			loadingScreenHD.enabled = true;
		}
		Application.LoadLevel("NewLevelSelect");
	}
	/// <summary>
	/// Has three cases. The first press builds the panel and its labels. A press after Save has
	/// hidden the panel shows everything again. A press while the panel is open matches neither
	/// branch and does nothing, so Save is what closes it.
	/// </summary>
	void optionsPressed(UIButtonNGUI button)
	{
		if (!optionsMenuOpened && !optionsMenuExists)
		{
			panel = UIVerticalPanel.create(uiQualityChanger, "Truckerz Window Panel Top.png", "Truckerz Window Panel Middle.png", "Truckerz Window Panel Middle.png");
			panel.edgeInsets = new UIEdgeInsets(15, 17, 15, 10);
			panel.spacing = 10;
			
			// All five buttons share one blank image; the labels added below give each button its
			// meaning.
			UIButtonNGUI units = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
			units.onTouchUpInside += unitsButtonPressed;
			UIButtonNGUI steering = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
			steering.onTouchUpInside += steeringWheelSensPressed;
			
			UIButtonNGUI control = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
			control.onTouchUpInside += controlTypePressed;
			
			UIButtonNGUI save = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
			save.onTouchUpInside += saveButtonPressed;

			UIButtonNGUI restorePurchases = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
			restorePurchases.onTouchUpInside += restorePurchasesButtonPressed;
			
			// Each label is parented to its button and centred on it, so it follows the button
			// when the panel lays the buttons out.
			controlTypeText = text.addTextInstance("Steer By: ", 0f, 0f);
			controlTypeText.textScale = 0.5f;
			controlTypeText.parentUIObject = control;
			controlTypeText.positionCenter();
			controlTypeText.hidden = false;
			// controlType 0 means Tilt and 1 means Touch; any other stored value leaves the label
			// at "Steer By: " with no mode.
			if (PreviewLabs.PlayerPrefs.HasKey("controlType"))
			{
				switch (PreviewLabs.PlayerPrefs.GetInt("controlType"))
				{
				case 0:
					controlTypeText.text = "Steer By: Tilt";
					break;
				case 1:
					controlTypeText.text = "Steer By: Touch";
					break;
				}
			}
			else
			{
				// A missing key defaults to Tilt (0); the value is written here but flushed only
				// when Save is pressed.
				PreviewLabs.PlayerPrefs.SetInt("controlType", 0);
				controlTypeText.text = "Steer By: Tilt";
			}
			// This button shows and toggles the units setting; "Sounds: Enabled" is replaced before
			// the panel is seen.
			unitsText = text.addTextInstance("Sounds: Enabled", 0f, 0f);
			unitsText.textScale = 0.5f;
			unitsText.parentUIObject = units;
			unitsText.positionCenter();
			unitsText.hidden = false;
			// A true units flag shows Metric and false shows Imperial; a missing key is created as
			// true.
			if (PreviewLabs.PlayerPrefs.HasKey("units"))
			{
				if (PreviewLabs.PlayerPrefs.GetBool("units"))
				{
					unitsText.text = "Units: Metric";
				}
				else
				{
					unitsText.text = "Units: Imperial";
				}
			}
			else
			{
				PreviewLabs.PlayerPrefs.SetBool("units", true);
				unitsText.text = "Units: Metric";
			}
		
			steerText = text.addTextInstance("Steering: Fast", 0f, 0f);
			steerText.textScale = 0.5f;
			steerText.parentUIObject = steering;
			steerText.positionCenter();
			steerText.hidden = false;
			// steerSens values map as 20 Slowest, 10 Slow, 5 Normal, 3 Fast and 1 Fastest; a value
			// outside these keeps the "Steering: Fast" placeholder.
			if (PreviewLabs.PlayerPrefs.HasKey("steerSens"))
			{
				switch (PreviewLabs.PlayerPrefs.GetInt("steerSens"))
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
				PreviewLabs.PlayerPrefs.SetInt("steerSens", 5);
				steerText.text = "Steering: Normal";
			}

			saveText = text.addTextInstance("Save", 0f, 0f);
			saveText.textScale = 0.5f;
			saveText.parentUIObject = save;
			saveText.positionCenter();
			saveText.hidden = false;


			restorePurchasesText = text.addTextInstance("Restore Purchases", 0f, 0f);
			restorePurchasesText.textScale = 0.5f;
			restorePurchasesText.parentUIObject = restorePurchases;
			restorePurchasesText.positionCenter();
			restorePurchasesText.hidden = false;	

			// The order of the addChild calls sets the order of the buttons in the vertical panel,
			// so Restore Purchases comes before Save.
			panel.addChild(units);
			panel.addChild(steering);
			panel.addChild(control);
			panel.addChild(restorePurchases);
			panel.addChild(save);
			panel.positionFromTopRight(0.25f, 0.05f);
			// Both flags are set here; after this, saveButtonPressed is the one place that clears
			// optionsMenuOpened.
			optionsMenuOpened = true;
			optionsMenuExists = true;
		}
		else if (optionsMenuExists && !optionsMenuOpened)
		{
			// The labels are separate text instances, so each one must be unhidden along with the
			// panel.
			panel.hidden = false;
			
			unitsText.hidden = false;
			steerText.hidden = false;
			controlTypeText.hidden = false;
			saveText.hidden = false;
			restorePurchasesText.hidden = false;
			optionsMenuOpened = true;
		}
	}
	/// <summary>
	/// Disables the main camera and shows nine best-time labels plus a Close button. The first
	/// press builds them; once closeScoresPressed has hidden them, a later press unhides them.
	/// </summary>
	void scoresPressed (UIButtonNGUI button)
	{
		mainCamera.enabled = false;
		if (!scoresExists && !scoresOpened)
		{
			// Each label reads scorelvlNfloat: a stored 83.456 shows as "Level 1: 83.46 seconds"
			// through F2, and a missing key shows "Level 1 not completed". Level 1 stays at y 0.
			scorelvl1 = text.addTextInstance(PreviewLabs.PlayerPrefs.HasKey("scorelvl1float")? "Level 1: " + PreviewLabs.PlayerPrefs.GetFloat("scorelvl1float").ToString("F2") + " seconds" : "Level 1 not completed", 0f, 0f, 0.7f);
			scorelvl2 = text.addTextInstance(PreviewLabs.PlayerPrefs.HasKey("scorelvl2float")? "Level 2: " + PreviewLabs.PlayerPrefs.GetFloat("scorelvl2float").ToString("F2") + " seconds" : "Level 2 not completed", 0f, 0f, 0.7f);
			// Rows are spaced by the first label's height: label N sits at (N-1) times that
			// height, so level 9 is 8 heights from level 1.
			scorelvl2.yPos = scorelvl1.height;
			scorelvl3 = text.addTextInstance(PreviewLabs.PlayerPrefs.HasKey("scorelvl3float")? "Level 3: " + PreviewLabs.PlayerPrefs.GetFloat("scorelvl3float").ToString("F2") + " seconds" : "Level 3 not completed", 0f, 0f, 0.7f);
			scorelvl3.yPos = scorelvl1.height*2;
			scorelvl4 = text.addTextInstance(PreviewLabs.PlayerPrefs.HasKey("scorelvl4float")? "Level 4: " + PreviewLabs.PlayerPrefs.GetFloat("scorelvl4float").ToString("F2") + " seconds" : "Level 4 not completed", 0f, 0f, 0.7f);
			scorelvl4.yPos = scorelvl1.height*3;
			scorelvl5 = text.addTextInstance(PreviewLabs.PlayerPrefs.HasKey("scorelvl5float")? "Level 5: " + PreviewLabs.PlayerPrefs.GetFloat("scorelvl5float").ToString("F2") + " seconds" : "Level 5 not completed", 0f, 0f, 0.7f);
			scorelvl5.yPos = scorelvl1.height*4;
			scorelvl6 = text.addTextInstance(PreviewLabs.PlayerPrefs.HasKey("scorelvl6float")? "Level 6: " + PreviewLabs.PlayerPrefs.GetFloat("scorelvl6float").ToString("F2") + " seconds" : "Level 6 not completed", 0f, 0f, 0.7f);
			scorelvl6.yPos = scorelvl1.height*5;
			scorelvl7 = text.addTextInstance(PreviewLabs.PlayerPrefs.HasKey("scorelvl7float")? "Level 7: " + PreviewLabs.PlayerPrefs.GetFloat("scorelvl7float").ToString("F2") + " seconds" : "Level 7 not completed", 0f, 0f, 0.7f);
			scorelvl7.yPos = scorelvl1.height*6;
			scorelvl8 = text.addTextInstance(PreviewLabs.PlayerPrefs.HasKey("scorelvl8float")? "Level 8: " + PreviewLabs.PlayerPrefs.GetFloat("scorelvl8float").ToString("F2") + " seconds" : "Level 8 not completed", 0f, 0f, 0.7f);
			scorelvl8.yPos = scorelvl1.height*7;
			scorelvl9 = text.addTextInstance(PreviewLabs.PlayerPrefs.HasKey("scorelvl9float")? "Level 9: " + PreviewLabs.PlayerPrefs.GetFloat("scorelvl9float").ToString("F2") + " seconds" : "Level 9 not completed", 0f, 0f, 0.7f);
			scorelvl9.yPos = scorelvl1.height*8;
			// Close button placed 0.2 of the screen from the bottom, with its label parented to it
			// and centred.
			closeScores = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
			closeScores.onTouchUpInside += closeScoresPressed;
			closeScores.positionFromBottom(0.2f);
			closeScoresText = text.addTextInstance("Close", 0f, 0f, 0.5f);
			closeScoresText.depth = 0;

			closeScoresText.parentUIObject = closeScores;
			closeScoresText.positionCenter();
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

	/// <summary>
	/// Re-enables the main camera and hides every score label and the Close button. It relies on
	/// scoresPressed having created them, which holds because the Close button exists only after
	/// that.
	/// </summary>
	void closeScoresPressed (UIButtonNGUI button)
	{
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

	/// <summary>
	/// Flips the stored units flag and relabels from the new value, so Metric becomes Imperial and
	/// back; the change reaches storage when Save calls Flush.
	/// </summary>
	void unitsButtonPressed (UIButtonNGUI button)
	{
		PreviewLabs.PlayerPrefs.SetBool("units", !PreviewLabs.PlayerPrefs.GetBool("units"));
		
		if (PreviewLabs.PlayerPrefs.GetBool("units"))
		{
			unitsText.text = "Units: Metric";
		}
		else
		{
			unitsText.text = "Units: Imperial";
			
		}
	}
	
	/// <summary>
	/// Steps steerSens through the cycle 20, 10, 5, 3, 1 and back to 20, which runs from Slowest to
	/// Fastest and then wraps, and leaves the label showing the new step. A stored value outside
	/// the cycle matches no case, and nothing changes.
	/// </summary>
	void steeringWheelSensPressed (UIButtonNGUI button)
	{
		switch (PreviewLabs.PlayerPrefs.GetInt("steerSens"))
		{
		case 20:
			steerText.text = "Steering: Slowest";
			PreviewLabs.PlayerPrefs.SetInt("steerSens", 10);
			steerText.text = "Steering: Slow";
			break;
		case 10:
			steerText.text = "Steering: Slow";
			PreviewLabs.PlayerPrefs.SetInt("steerSens", 5);
			steerText.text = "Steering: Normal";
			break;
		case 5:
			steerText.text = "Steering: Normal";
			PreviewLabs.PlayerPrefs.SetInt("steerSens", 3);
			steerText.text = "Steering: Fast";
			break;
		case 3:
			steerText.text = "Steering: Fast";
			PreviewLabs.PlayerPrefs.SetInt("steerSens", 1);
			steerText.text = "Steering: Fastest";
			break;
		case 1:
			steerText.text = "Steering: Fastest";
			PreviewLabs.PlayerPrefs.SetInt("steerSens", 20);
			steerText.text = "Steering: Slowest";
			break;
		}
	}
	/// <summary>
	/// Toggles controlType between 0 (Tilt) and 1 (Touch) and relabels; any other stored value is
	/// left unchanged.
	/// </summary>
	void controlTypePressed (UIButtonNGUI button)
	{
		switch (PreviewLabs.PlayerPrefs.GetInt("controlType"))
		{
		case 0:
			controlTypeText.text = "Steer By: Tilt";
			PreviewLabs.PlayerPrefs.SetInt("controlType", 1);
			controlTypeText.text = "Steer By: Touch";
			break;
		case 1:
			controlTypeText.text = "Steer By: Touch";
			PreviewLabs.PlayerPrefs.SetInt("controlType", 0);
			controlTypeText.text = "Steer By: Tilt";
			break;
		}
	}



	/// <summary>
	/// Acts as the panel's close button: it hides the panel and every label, and clears
	/// optionsMenuOpened so the next Options press shows the panel again. It then flushes all
	/// pending PlayerPrefs changes to storage.
	/// </summary>
	void saveButtonPressed (UIButtonNGUI button)
	{
		panel.hidden = true;
		unitsText.hidden = true;
		steerText.hidden = true;
		controlTypeText.hidden = true;
		restorePurchasesText.hidden = true;
		saveText.hidden = true;
		optionsMenuOpened = false;
		PreviewLabs.PlayerPrefs.Flush();
	}

	void restorePurchasesButtonPressed (UIButtonNGUI button)
	{
		// Delegates to the assigned controller; nothing here tracks or reports the outcome.
		restorePurchaseController.RestorePurchase();
	}
	
	/// <summary>
	/// Opens an external web page in the system browser through Application.OpenURL.
	/// </summary>
	public void fbPressed()
	{
		Application.OpenURL("http://facebook.com/BraroMex");
	}
}
