/*
 * Builds a three-by-three grid of level buttons at scene start and loads a course when one is
 * released. Start picks the SD or HD toolkit by screen width, hides both loading screens and
 * creates nine numbered zoom buttons. A release hides the UI camera, shows the loading screen
 * matching the same width test, then loads the scene.
 */
using UnityEngine;

public class LevelSelectGrid : MonoBehaviour {

	public UIToolkit UIToolkitSD;
	public UIToolkit UIToolkitHD;
	
	public GUITexture loadingScreenSD;
	public GUITexture loadingScreenHD;
	
	public GameObject objectZaUI;
	public GameObject backButtonNGUI;
	
	private UIToolkit uiQualityChanger;


	// Use this for initialization
	void Start () {
		// Screens 480 pixels wide or narrower get the SD assets.
		if(Screen.width <= 480)
		{
			uiQualityChanger = UIToolkitSD;
		}
		else
		{
			uiQualityChanger = UIToolkitHD;
		}

		loadingScreenSD.enabled = false;
		loadingScreenHD.enabled = false;
		
		UIHorizontalLayout horizonalLayoutRowOne = new UIHorizontalLayout(100);
		UIHorizontalLayout horizonalLayoutRowTwo = new UIHorizontalLayout(100);
		UIHorizontalLayout horizonalLayoutRowThree = new UIHorizontalLayout(100);
		UIGridLayout gridLayout = new UIGridLayout(3,3,1);
		
		UISpriteNGUI[] controls = new UISpriteNGUI[9];
		
		for(int i = 0; i < controls.Length; i++)
		{
			int depthValue = -(i+1);
			UIZoomButton courseButton = UIZoomButton.create(uiQualityChanger, (i+1)+".png",(i+1)+".png",0,0,depthValue);
			// The course number travels with the button, so pressing button 3 loads "Course_3".
			courseButton.userData = (i+1);
			courseButton.onTouchUpInside += levelButtonPressed;
			courseButton.animationDuration = 0.2f;
			courseButton.animationTargetScale = new Vector3(1.4f,1.4f,1.4f);
			
			controls[i] = courseButton;
				
			// Indices 0 to 2 fill row one, 3 to 5 row two, and 6 to 8 row three.
			if(i <= 2)
			{
				horizonalLayoutRowOne.addChild(courseButton);
			}
			if(i <= 5 && i > 2)
			{
				horizonalLayoutRowTwo.addChild(courseButton);
			}
			if(i <= 8 && i > 5)
			{
				horizonalLayoutRowThree.addChild(courseButton);
			}
		}

		horizonalLayoutRowOne.matchSizeToContentSize();
		horizonalLayoutRowTwo.matchSizeToContentSize();
		horizonalLayoutRowThree.matchSizeToContentSize();

		horizonalLayoutRowOne.positionFromTop(0.1f);
		horizonalLayoutRowTwo.positionFromTop(0.3f);
		horizonalLayoutRowThree.positionFromTop(0.5f);
	}
	
		
	void levelButtonPressed (UIButtonNGUI button)
	{
		backButtonNGUI.SetActive(false);
		objectZaUI.GetComponentInChildren<Camera>().enabled = false;
		
		// Repeats the width test from Start.
		if(Screen.width <= 480)
		{
			loadingScreenSD.enabled = true;
		}
		else
		{
			loadingScreenHD.enabled = true;
		}
		Application.LoadLevel("Course_"+button.userData);
	}
	
	void careerFreeDriveButtonPressed (UIButtonNGUI button)
	{
		objectZaUI.GetComponentInChildren<Camera>().enabled = false;
		
		if(Screen.width <= 480)
		{
			loadingScreenSD.enabled = true;
		}
		else
		{
			loadingScreenHD.enabled = true;
		}
		Application.LoadLevel("TrainingCenter");
	}
	
}
