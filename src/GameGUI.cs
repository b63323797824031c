/*
 * Builds the in-game HUD: pause, camera and rear-mirror buttons along the top, plus a hidden pause
 * panel with Main Menu, Retry Level and Continue. Pausing sets Time.timeScale to 0 and shows the
 * panel and its labels; Continue, a second pause press, Main Menu and Retry all restore the scale
 * to 1. Start selects SD or HD assets by screen width and starts with the interior camera on.
 */
using UnityEngine;

public class GameGUI : MonoBehaviour {
	public UIToolkit uiToolkitSD;
	public UIToolkit uiToolkitHD;
	UIVerticalPanel pauseMenuPanel;
	UIButtonNGUI homeButton;
	UIButtonNGUI retryButton;
	UIButtonNGUI continueButton;
	UIText text;
	UITextInstance homeText;
	UITextInstance retryText;
	UITextInstance continueText;
	public UIToolkit textToolkit;
	public UIToolkit textToolkitHD;
	UIToolkit uiQualityChanger;

	public GameObject rearLeftCamera;
	public GameObject rearRightCamera;
	/// <summary>
	/// Start enables the interior camera and disables the exterior one, and cameraPressed flips
	/// both, so one of them stays on as long as nothing else changes them.
	/// </summary>
	public Camera interiorCamera;
	public Camera exteriorCamera;
	// Use this for initialization
	void Start () {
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
		interiorCamera.enabled = true;
		exteriorCamera.enabled = false;
		pauseMenuPanel = UIVerticalPanel.create(uiQualityChanger, "Truckerz Window Panel Top.png", "Truckerz Window Panel Middle.png", "Truckerz Window Panel Middle.png");
		pauseMenuPanel.edgeInsets = new UIEdgeInsets(15, 17, 15, 10);
		pauseMenuPanel.spacing = 10;
		
		homeButton = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
		homeButton.onTouchUpInside += homePressed;
		homeText = text.addTextInstance("Main Menu", 0f, 0f, 0.5f);
		homeText.parentUIObject = homeButton;
		homeText.positionCenter();
		// Labels start hidden to match the hidden panel, and each one is shown and hidden together
		// with it.
		homeText.hidden = true;
		pauseMenuPanel.addChild(homeButton);
		
		retryButton = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
		retryButton.onTouchUpInside += retryPressed;
		retryText = text.addTextInstance("Retry Level", 0f, 0f, 0.5f);
		retryText.parentUIObject = retryButton;
		retryText.positionCenter();
		retryText.hidden = true;
		pauseMenuPanel.addChild(retryButton);
		
		continueButton = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
		continueButton.onTouchUpInside += continuePressed;
		continueText = text.addTextInstance("Continue", 0f, 0f, 0.5f);
		continueText.parentUIObject = continueButton;
		continueText.positionCenter();
		continueText.hidden = true;
		pauseMenuPanel.addChild(continueButton);
		
		pauseMenuPanel.positionCenter();
		pauseMenuPanel.hidden = true;

		UIButtonNGUI pause = UIButtonNGUI.create(uiQualityChanger, "Pause Button.png", "Pause Button.png", 0, 0);
		pause.positionFromTopLeft(0.01f, 0.01f);
		pause.onTouchUpInside += pausePressed;
		
		UIButtonNGUI cameraButton = UIButtonNGUI.create(uiQualityChanger, "Camera Button.png", "Camera Button.png", 0, 0);
		cameraButton.positionFromTop(0.01f);
		cameraButton.onTouchUpInside += cameraPressed;

		UIButtonNGUI rearCamButton = UIButtonNGUI.create(uiQualityChanger, "Rear Mirrors Button.png", "Rear Mirrors Button.png", 0, 0);
		rearCamButton.positionFromTopRight(0.01f, 0.01f);
		rearCamButton.onTouchUpInside += rearCamPressed;
	}
	
	/// <summary>
	/// Uses timeScale as the paused flag: any nonzero scale pauses the game and shows the menu,
	/// while zero resumes and hides it.
	/// </summary>
	void pausePressed(UIButtonNGUI button)
	{
		if (Time.timeScale != 0f)
		{
			Time.timeScale = 0f;
			pauseMenuPanel.hidden = false;
			homeText.hidden = false;
			retryText.hidden = false;
			continueText.hidden = false;
		}
		else 
		{
			Time.timeScale = 1f;
			pauseMenuPanel.hidden = true;
			homeText.hidden = true;
			retryText.hidden = true;
			continueText.hidden = true;
		}
	}
	void cameraPressed(UIButtonNGUI button)
	{
		interiorCamera.enabled = !interiorCamera.enabled;
		exteriorCamera.enabled = !exteriorCamera.enabled;
	}

	void rearCamPressed(UIButtonNGUI button)
	{
		// Flips each mirror camera on its own active state, so if the two ever differ they stay
		// out of step.
		rearLeftCamera.SetActive(!rearLeftCamera.activeSelf);
		rearRightCamera.SetActive(!rearRightCamera.activeSelf);
	}
	
	void homePressed(UIButtonNGUI button)
	{
		// Time.timeScale persists across scene loads, so it is reset to 1 before leaving a paused
		// game.
		Time.timeScale = 1f;
		Application.LoadLevel("MainMenu");
	}
	
	void retryPressed(UIButtonNGUI button)
	{
		Time.timeScale = 1f;
		// Reloads the current scene by name, which restarts the level.
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	/// <summary>
	/// Does the same as resuming with the pause button, but always unpauses whatever the current
	/// scale is.
	/// </summary>
	void continuePressed(UIButtonNGUI button)
	{
		Time.timeScale = 1f;
		pauseMenuPanel.hidden = true;
		homeText.hidden = true;
		retryText.hidden = true;
		continueText.hidden = true;
	}
}
