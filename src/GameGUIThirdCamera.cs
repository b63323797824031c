/*
 * Builds an in-game overlay with UIToolkit: a pause button, a camera-cycle button, a rear-mirror
 * toggle and a hidden pause panel holding Main Menu, Retry and Continue buttons. Start picks the
 * SD or HD sprite and font toolkits from the screen width, sets the starting camera, and wires
 * each button's touch-up event to a handler. Pausing works through the global Time.timeScale,
 * which every menu handler sets back to 1 before resuming or loading a scene.
 */
using UnityEngine;

public class GameGUIThirdCamera : MonoBehaviour {
	public UIToolkit uiToolkitSD;
	public UIToolkit uiToolkitHD;
	public UIToolkit textToolkit;
	public UIToolkit textToolkitHD;
	
	public GameObject rearLeftCamera;
	public GameObject rearRightCamera;
	public Camera interiorCamera;
	public Camera exteriorCamera;
	public Camera touchRotateCamera;
	
	public GameObject interiorCamControls;
	
	UIText text;
	
	UIVerticalPanel pauseMenuPanel;
	
	UIButtonNGUI homeButton;
	UIButtonNGUI retryButton;
	UIButtonNGUI continueButton;
	
	UITextInstance homeText;
	UITextInstance retryText;
	UITextInstance continueText;
	
	UIToolkit uiQualityChanger;
	
	void Start () {
		

		// Screens 480 pixels wide or narrower get the SD atlas and the 1x font, while wider ones,
		// such as 960, get the HD atlas and the 2x font. uiQualityChanger then supplies the atlas
		// for every sprite created below.
		if(Screen.width <= 480) {
			uiQualityChanger = uiToolkitSD;
			text = new UIText(textToolkit, "arialfont", "arialfont.png");
		}
		else {
			uiQualityChanger = uiToolkitHD;
			text = new UIText(textToolkitHD, "arialfont2x", "arialfont.png");
		}
		
		// cameraPressed's cycle needs exactly one of the three cameras enabled. If none were
		// enabled, pressing the camera button would do nothing.
		interiorCamera.enabled = true;
		exteriorCamera.enabled = false;
		touchRotateCamera.enabled = false;
		
		pauseMenuPanel = UIVerticalPanel.create(uiQualityChanger, "Truckerz Window Panel Top.png", "Truckerz Window Panel Middle.png", "Truckerz Window Panel Middle.png");
		pauseMenuPanel.edgeInsets = new UIEdgeInsets(15, 17, 15, 10);
		pauseMenuPanel.spacing = 10;
		
		homeButton = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0,0);
		homeButton.onTouchUpInside += homePressed;
		
		// Each label is parented to its button and centred on it, then hidden until the menu
		// opens. Its hidden flag is switched together with the panel's in every show and hide path
		// below.
		homeText = text.addTextInstance("Main Menu", 0, 0, 0.5f);
		homeText.parentUIObject = homeButton;
		homeText.positionCenter();
		homeText.hidden = true;
		
		pauseMenuPanel.addChild(homeButton);
		
		retryButton = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0,0);
		retryButton.onTouchUpInside += retryPressed;
		
		retryText = text.addTextInstance("Retry Level", 0, 0, 0.5f);
		retryText.parentUIObject = retryButton;
		retryText.positionCenter();
		retryText.hidden = true;
		
		pauseMenuPanel.addChild(retryButton);
		
		continueButton = UIButtonNGUI.create(uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0,0);
		continueButton.onTouchUpInside += continuePressed;
		
		continueText = text.addTextInstance("Continue", 0, 0, 0.5f);
		continueText.parentUIObject = continueButton;
		continueText.positionCenter();
		continueText.hidden = true;
		
		pauseMenuPanel.addChild(continueButton);
		
		// The panel is centred and hidden only after all three buttons are added, so its layout
		// covers its full content.
		pauseMenuPanel.positionCenter();
		pauseMenuPanel.hidden = true;
		

		
		// These three buttons stay on screen at all times, at the top-left corner, the top edge
		// and the top-right corner, each inset by 0.01 of the screen.
		UIButtonNGUI pauseButton = UIButtonNGUI.create(uiQualityChanger, "Pause Button.png", "Pause Button.png", 0,0);
		pauseButton.positionFromTopLeft(0.01f, 0.01f);
		pauseButton.onTouchUpInside += pausePressed;

		
		UIButtonNGUI cameraButton = UIButtonNGUI.create(uiQualityChanger, "Camera Button.png", "Camera Button.png", 0,0);
		cameraButton.positionFromTop(0.01f);
		cameraButton.onTouchUpInside += cameraPressed;

		
		UIButtonNGUI rearCamButton = UIButtonNGUI.create(uiQualityChanger, "Rear Mirrors Button.png", "Rear Mirrors Button.png", 0,0);
		rearCamButton.positionFromTopRight(0.01f, 0.01f);
		rearCamButton.onTouchUpInside += rearCamPressed;
		
	}
	
	void pausePressed(UIButtonNGUI button) {
		// Any non-zero time scale pauses the game and shows the menu. A zero scale, including one
		// set elsewhere, resumes at speed 1 and hides the menu.
		if(Time.timeScale != 0) {
			Time.timeScale = 0;
			pauseMenuPanel.hidden = false;
			homeText.hidden = false;
			retryText.hidden = false;
			continueText.hidden = false;
		}
		else {
			Time.timeScale = 1;
			pauseMenuPanel.hidden = true;
			homeText.hidden = true;
			retryText.hidden = true;
			continueText.hidden = true;
		}
	}
	
	void cameraPressed(UIButtonNGUI button) {
		// Cycles interior, then exterior, then touch-rotate, then back to interior. The optional
		// interior controls are shown only in the interior view and are checked for null each
		// time.
		if(interiorCamera.enabled) {
			interiorCamera.enabled = false;
			exteriorCamera.enabled = true;
			touchRotateCamera.enabled = false;
			if(interiorCamControls != null) {
				interiorCamControls.SetActive(false);
			}
		}
		else if(exteriorCamera.enabled) {
			interiorCamera.enabled = false;
			exteriorCamera.enabled = false;
			touchRotateCamera.enabled = true;
			if(interiorCamControls != null) {
				interiorCamControls.SetActive(false);
			}
		}
		else if(touchRotateCamera.enabled) {
			interiorCamera.enabled = true;
			exteriorCamera.enabled = false;
			touchRotateCamera.enabled = false;
			if(interiorCamControls != null) {
				interiorCamControls.SetActive(true);
			}
		}
	}
	
	void rearCamPressed(UIButtonNGUI button) {
		// Each mirror flips its own active state, so the two stay in step only if they start in
		// the same state.
		rearLeftCamera.SetActive(!rearLeftCamera.activeSelf);	
		rearRightCamera.SetActive(!rearRightCamera.activeSelf);	
	}

	void homePressed(UIButtonNGUI button) {
		// Time scale is global and survives a scene load, so it is reset first. Otherwise the next
		// scene would start frozen.
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}
	
	void retryPressed(UIButtonNGUI button) {
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	void continuePressed(UIButtonNGUI button) {
		// Does the same as the resume branch of pausePressed.
		Time.timeScale = 1;
		pauseMenuPanel.hidden = true;
		homeText.hidden = true;
		retryText.hidden = true;
		continueText.hidden = true;
	}
}
