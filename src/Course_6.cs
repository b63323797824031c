/*
 * Handles the sixth course, where the trailer must be brought to the finish. Start halts time and
 * builds the briefing panel with assets chosen by screen width. startButtonPressed hides it,
 * resumes time and records startTime. A trigger named "Trailer Rear" rebuilds the panel as a
 * results view with the elapsed time and a Next level button. That button saves the time as
 * "scorelvl6float" and loads Course_7.
 */
using System;
using UnityEngine;

public class Course_6 : MonoBehaviour
{		
	public UIToolkit uiToolkitSD;
	public UIToolkit uiToolkitHD;
	public UIToolkit textToolkit;
	public UIToolkit textToolkitHD;
    /// <summary>
    /// Resolution-dependent toolkit chosen in Start. Later UI creation in the trigger depends on
    /// it.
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
		// Everything stays frozen until the player dismisses the briefing.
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

		// Reused as the completion panel after the trigger, rather than creating a second one.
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
		
		startButton = UIButtonNGUI.create( uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0 );
		startButton.onTouchUpInside += new Action<UIButtonNGUI>( startButtonPressed );
		startText = text.addTextInstance( "Start", 0, 0, 0.5f );
		startText.parentUIObject = startButton;
		startText.positionCenter();

		objectiveText = text.addTextInstance( "        OBJECTIVE", 0, 0, 0.5f );
		objectiveText.parentUIObject = debriefPanel;
		objectiveText.positionFromTop( 0.08f );
		
		// Three objective lines. The panel's spacing and the 0.28 offset place them below the
		// heading.
		descriptionText = text.addTextInstance( "1. Attach the trailer\n2. Avoid obstacles\n3. Reach the finish", 0, 0, 0.5f );
		descriptionText.parentUIObject = debriefPanel;
		descriptionText.positionFromTop( 0.28f );
		
		debriefPanel.addChild( startButton );
		debriefPanel.positionCenter();
    }

	void OnTriggerEnter(Collider collider)
	{
		Debug.Log (collider.name);

		// Only "Trailer Rear" ends the course. All other contacts are just logged and do not pause
		// the game.
		if (collider.name == "Trailer Rear")
		{
			nextLevelButton = UIButtonNGUI.create( uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0 );
			nextLevelButton.onTouchUpInside += new Action<UIButtonNGUI>( nextLevelButtonPressed );
			nextLevelText = text.addTextInstance( "Next level", 0, 0, 0.5f );
			nextLevelText.parentUIObject = nextLevelButton;
			nextLevelText.positionCenter();

			objectiveText.text = "         LEVEL COMPLETED";
			// start is off, objective is on
			objectiveText.hidden = false;

	    	// Example: startTime 4.0 and Time.time 95.333 gives "Time: 91.33". Two decimals, no
	    	// unit.
	    	timeText = text.addTextInstance( "Time: " + (Time.time - startTime).ToString("F2"), 0, 0, 0.5f );
			timeText.parentUIObject = debriefPanel;
			timeText.positionFromTop( 0.28f );

			debriefPanel.addChild( nextLevelButton );

			debriefPanel.hidden = false;
			startButton.hidden = true;

	        // Pausing keeps Time.time fixed, so the saved score equals the displayed time.
	        Time.timeScale = 0;
		}
	}
	
	void nextLevelButtonPressed( UIButtonNGUI button )
	{
        // Saved and flushed before the scene change, which replaces this object.
        PreviewLabs.PlayerPrefs.SetFloat("scorelvl6float", Time.time - startTime);
        PreviewLabs.PlayerPrefs.Flush();
		Application.LoadLevel( "Course_7" );
	}
	
	void startButtonPressed( UIButtonNGUI button )
	{
		startText.hidden = true;
		objectiveText.hidden = true;
		descriptionText.hidden = true;
		debriefPanel.hidden = true;
		
	    Time.timeScale = 1;

        // Timing starts here, after resume, so the briefing is excluded.
        startTime = Time.time;
    }
}
