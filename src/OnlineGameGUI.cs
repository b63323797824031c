/*
 * Builds the in-match touch HUD for an online session: pause, camera and rear-mirror buttons along
 * the top, plus a hidden vertical pause panel with Disconnect, Emergency Reset and Continue
 * buttons. Start picks the SD or HD sprite toolkit and font by screen width, creates each widget
 * once, and wires each button's touch-up event to a handler. Most handlers only flip visibility,
 * enabled flags or active states on the stored widgets and cameras. Disconnect and Emergency Reset
 * instead reach the network layer and the scene's career manager.
 */
using UnityEngine;

public class OnlineGameGUI : MonoBehaviour
{

	public UIToolkit uiToolkitSD;

	public UIToolkit uiToolkitHD;

	public UIToolkit textToolkit;

	public UIToolkit textToolkitHD;

	public GameObject rearLeftCamera;

	public GameObject rearRightCamera;

	public Camera interiorCamera;

	public Camera exteriorCamera;

	private UIText text;

	private UIVerticalPanel pauseMenuPanel;

	private UIButtonNGUI homeButton;

	private UIButtonNGUI retryButton;

	private UIButtonNGUI continueButton;

	private UITextInstance homeText;

	private UITextInstance retryText;

	private UITextInstance continueText;

	private UIToolkit uiQualityChanger;

	private void Start()
	{
		// A 480-pixel-wide screen takes the SD toolkit and font; 481 or wider takes HD.
		if (Screen.width <= 480) {
			uiQualityChanger = uiToolkitSD;
			text = new UIText (textToolkit, "arialfont", "arialfont.png");
		} else {
			uiQualityChanger = uiToolkitHD;
			text = new UIText (textToolkitHD, "arialfont2x", "arialfont.png");
		}

		// Starting with interior on and exterior off keeps the two cameras opposite, because
		// cameraPressed flips each one independently.
		interiorCamera.enabled = true;
		exteriorCamera.enabled = false;
				
		pauseMenuPanel = UIVerticalPanel.create(uiQualityChanger, "Truckerz Window Panel Top.png", "Truckerz Window Panel Middle.png", "Truckerz Window Panel Middle.png" );
		pauseMenuPanel.edgeInsets = new UIEdgeInsets(15,17,15,10);
		pauseMenuPanel.spacing = 10;

		homeButton = UIButtonNGUI.create (uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
		homeButton.onTouchUpInside += homePressed;
		
		homeText = text.addTextInstance ("Disconnect", 0, 0, 0.5f);
		homeText.parentUIObject = homeButton;
		homeText.positionCenter ();
		// The labels start hidden along with the panel. pausePressed and continuePressed show and
		// hide them together with it.
		homeText.hidden = true;


		pauseMenuPanel.addChild (homeButton);
		
		retryButton = UIButtonNGUI.create (uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
		retryButton.onTouchUpInside += retryPressed;
		
		retryText = text.addTextInstance ("Emergency Reset", 0, 0, 0.5f);
		retryText.parentUIObject = retryButton;
		retryText.positionCenter ();
		retryText.hidden = true;
		
		pauseMenuPanel.addChild (retryButton);
		
		
		continueButton = UIButtonNGUI.create (uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0);
		continueButton.onTouchUpInside += continuePressed;
		
		continueText = text.addTextInstance ("Continue", 0, 0, 0.5f);
		continueText.parentUIObject = continueButton;
		continueText.positionCenter ();
		continueText.hidden = true;
		
		pauseMenuPanel.addChild (continueButton);
		
		pauseMenuPanel.positionCenter ();
		
		pauseMenuPanel.hidden = true;

		UIButtonNGUI pauseButton = UIButtonNGUI.create(uiQualityChanger, "Pause Button.png", "Pause Button.png", 0, 0);
		pauseButton.positionFromTopLeft(0.01f, 0.01f);
		pauseButton.onTouchUpInside += pausePressed;

		UIButtonNGUI cameraButton = UIButtonNGUI.create(uiQualityChanger, "Camera Button.png", "Camera Button.png", 0, 0);
		cameraButton.positionFromTop(0.01f);
		cameraButton.onTouchUpInside += cameraPressed;

		UIButtonNGUI rearMirrorButton = UIButtonNGUI.create(uiQualityChanger, "Rear Mirrors Button.png", "Rear Mirrors Button.png", 0, 0);
		rearMirrorButton.positionFromTopRight(0.01f, 0.01f);
		rearMirrorButton.onTouchUpInside += rearCamPressed;

	}

	private void pausePressed(UIButtonNGUI button) {
		pauseMenuPanel.hidden = false;
		homeText.hidden = false;
		retryText.hidden = false;
		continueText.hidden = false;
	}

	private void cameraPressed(UIButtonNGUI button) {
		interiorCamera.enabled = !interiorCamera.enabled;
		exteriorCamera.enabled = !exteriorCamera.enabled;
	}

	private void rearCamPressed(UIButtonNGUI button) {
		// Each mirror is flipped from its own active state, so if the scene starts them in
		// different states they stay out of step.
		rearLeftCamera.SetActive(!rearLeftCamera.activeSelf);
		rearRightCamera.SetActive(!rearRightCamera.activeSelf);
	}

	private void homePressed(UIButtonNGUI button) {
		// Time.timeScale is global and carries across scene loads, so it is reset to 1 before
		// MainMenu loads.
		Network.Disconnect ();
		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");
	}

	private void retryPressed(UIButtonNGUI button) {

		// This needs a scene object named exactly "Online Career Manager" with an OnlineCareer
		// component; otherwise Find returns null and this line throws. The pause panel stays open
		// afterwards.
		GameObject.Find ("Online Career Manager").GetComponent<OnlineCareer>().resetTruck ();
		Time.timeScale = 1;


	}

	private void continuePressed(UIButtonNGUI button) {

		pauseMenuPanel.hidden = true;
		homeText.hidden = true;
		retryText.hidden = true;
		continueText.hidden = true;

	}
}
