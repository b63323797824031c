/*
 * Controls the third course, where finishing means reaching the trailer hitch. Start pauses the
 * game and shows a briefing panel built for the screen's resolution class. Pressing Start hides
 * it, resumes time and notes the start moment. Only a trigger named "Trailer Connection Point"
 * shows the completion panel and freezes time again. The Next level handler then stores the run
 * time as "scorelvl3float" and opens Course_4.
 */
using System;
using UnityEngine;

public class Course_3 : MonoBehaviour
{		
	public UIToolkit uiToolkitSD;
	public UIToolkit uiToolkitHD;
	public UIToolkit textToolkit;
	public UIToolkit textToolkitHD;
    /// <summary>
    /// SD toolkit for screens 480 pixels wide or less, HD otherwise. The text toolkit follows the
    /// same split.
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

    /// <summary>
    /// Zero until Start is pressed. A completion before that would show Time.time itself.
    /// </summary>
    float startTime;
	
	void Start()
	{
		Time.timeScale = 0;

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

		// The panel is reused for both the briefing and the results, so its fields stay alive for
		// the whole scene.
		debriefPanel = UIVerticalPanel.create( uiQualityChanger, "Truckerz Window Panel Top.png", "Truckerz Window Panel Middle.png", "Truckerz Window Panel Middle.png" );
        if (Screen.width <= 480)
        {
            debriefPanel.edgeInsets = new UIEdgeInsets(70, 18, 15, 10);
        }
        else
        {
            debriefPanel.edgeInsets = new UIEdgeInsets(150, 37, 15, 10);
        }
		// A 10-unit gap between children stacked by the vertical panel.
		debriefPanel.spacing = 10;
		
		startButton = UIButtonNGUI.create( uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0 );
		startButton.onTouchUpInside += new Action<UIButtonNGUI>( startButtonPressed );
		startText = text.addTextInstance( "Start", 0, 0, 0.5f );
		startText.parentUIObject = startButton;
		startText.positionCenter();

		objectiveText = text.addTextInstance( "        OBJECTIVE", 0, 0, 0.5f );
		objectiveText.parentUIObject = debriefPanel;
		objectiveText.positionFromTop( 0.08f );
		
		descriptionText = text.addTextInstance( "1. Connect the trailer\n2. Drive it to the finish", 0, 0, 0.5f );
		descriptionText.parentUIObject = debriefPanel;
		descriptionText.positionFromTop( 0.28f );
		
		debriefPanel.addChild( startButton );
		debriefPanel.positionCenter();
    }

	void OnTriggerEnter(Collider collider)
	{
		Debug.Log (collider.name);

		// Other trigger contacts are only logged and leave the game running.
		if (collider.name == "Trailer Connection Point")
		{
			nextLevelButton = UIButtonNGUI.create( uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0 );
			nextLevelButton.onTouchUpInside += new Action<UIButtonNGUI>( nextLevelButtonPressed );
			nextLevelText = text.addTextInstance( "Next level", 0, 0, 0.5f );
			nextLevelText.parentUIObject = nextLevelButton;
			nextLevelText.positionCenter();

			objectiveText.text = "         LEVEL COMPLETED";
			// start is off, objective is on
			objectiveText.hidden = false;

			// The time text takes the description's 0.28 slot, since the description was hidden on
			// Start. Example: 5.0 to 62.125 gives "Time: 57.13".
			timeText = text.addTextInstance( "Time: " + (Time.time - startTime).ToString("F2"), 0, 0, 0.5f );
			timeText.parentUIObject = debriefPanel;
			timeText.positionFromTop( 0.28f );

			debriefPanel.addChild( nextLevelButton );

			debriefPanel.hidden = false;
			startButton.hidden = true;

	        // Stops play behind the results panel and freezes Time.time until the next scene
	        // loads.
	        Time.timeScale = 0;
		}
	}
	
	void nextLevelButtonPressed( UIButtonNGUI button )
	{
        // Saved with Time.time still frozen, so the stored value matches the one on screen.
        PreviewLabs.PlayerPrefs.SetFloat("scorelvl3float", Time.time - startTime);
        PreviewLabs.PlayerPrefs.Flush();
		Application.LoadLevel( "Course_4" );
	}
	
	void startButtonPressed( UIButtonNGUI button )
	{
		startText.hidden = true;
		objectiveText.hidden = true;
		descriptionText.hidden = true;
		debriefPanel.hidden = true;
		
	    Time.timeScale = 1;

        // Each press restarts the clock, so the score measures from the last press.
        startTime = Time.time;
	}
}
