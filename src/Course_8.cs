using UnityEngine;

/// <summary>
/// Same flow as Course_7, but saves under the course 8 key and continues to Course_9.
/// </summary>
public class Course_8 : MonoBehaviour
{	
	//Use UnitToolkit-NGUI for SD graphics
	public UIToolkit uiToolkitSD;
	
	//Use UnitToolkit-NGUI for HD graphics
	public UIToolkit uiToolkitHD;
	
	//Use UnitToolkit-NGUI for SD font (same for HD)
	public UIToolkit textToolkit;
	
	//Use UnitToolkit-NGUI for HD font (same for SD)
	public UIToolkit textToolkitHD;
	
	
	//Quality Changer SD and HD UI
	UIToolkit uiQualityChanger;

	//Text
	UIText text;
	
	//StartButton
	UIButtonNGUI startButton;

	//Next Level
	UIButtonNGUI nextLevelButton;

	//UI Text Instances
	UITextInstance startText;
	UITextInstance objectiveText;
	UITextInstance descriptionText;
	UITextInstance nextLevelText;
	UITextInstance scoreText;

	UITextInstance timeText;

	//Results Panel
	UIVerticalPanel debriefPanel;

	private float startTime;
	
	void Start ()
	{
		//Pause game
		Time.timeScale = 0.0f;
		
		//Creates the appropriate UIToolkit and creates the text
		if(Screen.width <= 480)
		{
			// Screens up to 480 pixels wide use the SD atlas and font; wider screens use HD.
			uiQualityChanger = uiToolkitSD;
			text = new UIText(textToolkit, "arialfont", "arialfont.png");
		}
		else
		{
			uiQualityChanger = uiToolkitHD;
			text = new UIText(textToolkitHD, "arialfont2x", "arialfont.png");
		}
		
		//Create the panel to show on debrief
		debriefPanel = UIVerticalPanel.create(uiQualityChanger,
		                                      "Truckerz Window Panel Top.png",
		                                      "Truckerz Window Panel Middle.png",
		                                      "Truckerz Window Panel Middle.png"
		                                      );
		
		//Set the edge insets and spacing for the panel
		if(Screen.width <= 480)
			debriefPanel.edgeInsets = new UIEdgeInsets(70,18,15,10);
		else
			debriefPanel.edgeInsets = new UIEdgeInsets(150,37,15,10);
		
		debriefPanel.spacing = 10;
		
		
		//Create Button
		startButton = UIButtonNGUI.create(uiQualityChanger,
		                                          "Empty Button.png",
		                                          "Empty Button Down.png");
		
		//Add Listener
		startButton.onTouchUpInside +=
			startButtonPressed;
		
		// Start label is parented to the start button so it moves with the button inside the
		// panel.
		startText = text.addTextInstance("Start", 0.0f, 0.0f, 0.5f);
		startText.parentUIObject = startButton;
		startText.positionCenter();
		
		//Create Objective Text
		objectiveText = text.addTextInstance("        OBJECTIVE"
		                                     , 0.0f
		                                     , 0.0f
		                                     , 0.5f
		                                     );
		//Attach text ui to debrief panel
		objectiveText.parentUIObject = debriefPanel;
		//Position it near the top
		objectiveText.positionFromTop(0.08f);
		
		//Create Description Text
		descriptionText = text.addTextInstance("1. Attach the trailer" +
		                                       "\n2. Locate the park spot" +
		                                       "\n3. Park backwards"
		                                       , 0.0f
		                                       , 0.0f
		                                       , 0.5f
		                                       );
		//Attach text ui to debrief panel
		descriptionText.parentUIObject = debriefPanel;
		//Position it near the top
		descriptionText.positionFromTop(0.28f);
		
		//Add start button to panel		
		debriefPanel.addChild(startButton);
		
		//Position in the center of the screen
		debriefPanel.positionCenter();
	}
	
	void OnTriggerEnter(Collider collider)
	{
		Debug.Log(collider.name);
		if(collider.name == "Trailer Rear")
		{
			//Do victory
		//Create Next Level Button
			nextLevelButton = UIButtonNGUI.create(uiQualityChanger,
			                                "Empty Button.png",
			                                "Empty Button Down.png");
			
			//Add Listener
			nextLevelButton.onTouchUpInside += nextLevelButtonPressed;
			
			nextLevelText = text.addTextInstance("Next level", 0.0f, 0.0f, 0.5f);
			nextLevelText.parentUIObject = nextLevelButton;
			nextLevelText.positionCenter();

			//Update objective text
			objectiveText.text = "         LEVEL COMPLETED";
			// The objective text was hidden by the Start press, so it must be shown again for the
			// result screen.
			objectiveText.hidden = false; // Show the objective text

			// Elapsed time counts from the Start press; "F2" rounds to two decimals, e.g. 41.005
			// becomes 41.01 or 41.00 depending on float rounding.
			timeText = text.addTextInstance("Time: " + (Time.time - startTime).ToString("F2")
			                                       , 0.0f
			                                       , 0.0f
			                                       , 0.5f
			                                       );
			//Attach text ui to debrief panel
			timeText.parentUIObject = debriefPanel;
			//Position it near the top
			timeText.positionFromTop(0.28f);

			
			debriefPanel.addChild(nextLevelButton);
			debriefPanel.hidden = false; //Show the debrief panel
			startButton.hidden = true; //Hide the start button
			// Pausing stops both the course and Time.time, so the score saved later matches the
			// shown time closely.
			Time.timeScale = 0.0f;
		}
	}

	void nextLevelButtonPressed(UIButtonNGUI button)
	{
		//Load next level
		PreviewLabs.PlayerPrefs.SetFloat("scorelvl8float", Time.time - startTime);
		// Flush writes the score out before the scene change.
		PreviewLabs.PlayerPrefs.Flush();
		Application.LoadLevel("Course_9");
	}
	
	void startButtonPressed(UIButtonNGUI button)
	{
		startText.hidden = true;
		objectiveText.hidden = true;
		descriptionText.hidden = true;
		debriefPanel.hidden = true;
		Time.timeScale = 1.0f;
		// Timing starts here so time spent reading objectives is not counted.
		startTime = Time.time;
	}
}
