/*
 * Runs the fifth course, whose goal is to reach the finish while reversing. Start pauses time and
 * shows a resolution-appropriate briefing panel with a Start button. Pressing Start hides the
 * briefing, resumes play and stamps startTime. A trigger named "Collider Back" swaps the panel
 * into a completion view with the elapsed time and pauses again. Next level saves that time under
 * "scorelvl5float" and loads Course_6.
 */
using System;
using UnityEngine;

public class Course_5 : MonoBehaviour
{		
	public UIToolkit uiToolkitSD;
	public UIToolkit uiToolkitHD;
	public UIToolkit textToolkit;
	public UIToolkit textToolkitHD;
    /// <summary>
    /// Holds the SD or HD toolkit from Start. Both the briefing and the results widgets are created
    /// from it.
    /// </summary>
    UIToolkit uiQualityChanger;

	UIText text;
	
	UIButtonNGUI startButton;
	UIButtonNGUI nextLevelButton;

	UITextInstance startText;
	UITextInstance objectiveText;
	UITextInstance descriptionText;
    UITextInstance nextLevelText;
    UITextInstance scoreText;
    UITextInstance timeText;

	UIVerticalPanel debriefPanel;
	
    float startTime;
			
	void Start()
	{
		Time.timeScale = 0;

	    // The 480-pixel width threshold decides both the sprite toolkit and the font atlas scale.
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

		debriefPanel = UIVerticalPanel.create( uiQualityChanger, "Truckerz Window Panel Top.png", "Truckerz Window Panel Middle.png", "Truckerz Window Panel Middle.png" );
        if (Screen.width <= 480)
        {
            debriefPanel.edgeInsets = new UIEdgeInsets(70, 18, 15, 10);
        }
        else
        {
            debriefPanel.edgeInsets = new UIEdgeInsets(150, 37, 15, 10);
        }
		debriefPanel.spacing = 10;
		
		// Button coordinates start at 0,0. Adding it to the panel and centring the panel positions
		// it.
		startButton = UIButtonNGUI.create( uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0 );
		startButton.onTouchUpInside += new Action<UIButtonNGUI>( startButtonPressed );
		startText = text.addTextInstance( "Start", 0, 0, 0.5f );
		startText.parentUIObject = startButton;
		startText.positionCenter();

		objectiveText = text.addTextInstance( "        OBJECTIVE", 0, 0, 0.5f );
		objectiveText.parentUIObject = debriefPanel;
		objectiveText.positionFromTop( 0.08f );
		
		// Two objective lines in one text instance, split by "\n".
		descriptionText = text.addTextInstance( "1. Drive backwards\n2. Reach the finish", 0, 0, 0.5f );
		descriptionText.parentUIObject = debriefPanel;
		descriptionText.positionFromTop( 0.28f );
		
		debriefPanel.addChild( startButton );
		debriefPanel.positionCenter();
    }

	void OnTriggerEnter(Collider collider)
	{
		Debug.Log (collider.name);

		// Only a contact from "Collider Back" finishes the course. Other contacts are just logged.
		if (collider.name == "Collider Back")
		{
			nextLevelButton = UIButtonNGUI.create( uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0 );
			nextLevelButton.onTouchUpInside += new Action<UIButtonNGUI>( nextLevelButtonPressed );
			nextLevelText = text.addTextInstance( "Next level", 0, 0, 0.5f );
			nextLevelText.parentUIObject = nextLevelButton;
			nextLevelText.positionCenter();

			objectiveText.text = "         LEVEL COMPLETED";
			// start is off, objective is on
			objectiveText.hidden = false;

	    	// Replaces the hidden description at the same 0.28 offset. Example: 0.5 to 30.0 gives
	    	// "Time: 29.50".
	    	timeText = text.addTextInstance( "Time: " + (Time.time - startTime).ToString("F2"), 0, 0, 0.5f );
			timeText.parentUIObject = debriefPanel;
			timeText.positionFromTop( 0.28f );

			debriefPanel.addChild( nextLevelButton );

			debriefPanel.hidden = false;
			startButton.hidden = true;

		    // Freezes scaled time so the value saved by Next level matches the one displayed.
		    Time.timeScale = 0;
		}
	}
	
	void nextLevelButtonPressed( UIButtonNGUI button )
	{
        // Flushed right away, because LoadLevel replaces this scene on the next call.
        PreviewLabs.PlayerPrefs.SetFloat("scorelvl5float", Time.time - startTime);
        PreviewLabs.PlayerPrefs.Flush();
		Application.LoadLevel( "Course_6" );
	}
	
	void startButtonPressed( UIButtonNGUI button )
	{
		startText.hidden = true;
		objectiveText.hidden = true;
		descriptionText.hidden = true;
		debriefPanel.hidden = true;
		
	    Time.timeScale = 1;

        // Set once time is running again, so the pause before Start is not counted.
        startTime = Time.time;
    }
}
