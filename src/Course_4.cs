/*
 * Manages the fourth course: frozen briefing, timed drive, then a results panel. Start picks SD or
 * HD assets by screen width and builds a vertical panel holding the objective, the description and
 * a Start button. startButtonPressed clears the panel and restarts time from a recorded startTime.
 * A trigger from the collider named "Trailer Connection Point" reuses the panel to show the
 * elapsed seconds. The added Next level button saves them as "scorelvl4float" and loads Course_5.
 */
using System;
using UnityEngine;

public class Course_4 : MonoBehaviour
{		
	public UIToolkit uiToolkitSD;
	public UIToolkit uiToolkitHD;
	public UIToolkit textToolkit;
	public UIToolkit textToolkitHD;
    /// <summary>
    /// Shared by Start and OnTriggerEnter, so new buttons match the resolution chosen at load.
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
		// Zero time scale keeps physics and scaled time still while the briefing is shown.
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

		// Built once and shown twice: first as the briefing, later as the results view.
		debriefPanel = UIVerticalPanel.create( uiQualityChanger, "Truckerz Window Panel Top.png", "Truckerz Window Panel Middle.png", "Truckerz Window Panel Middle.png" );
        if (Screen.width <= 480)
        {
            // Smaller insets for the SD art. The HD branch uses larger ones for the doubled
            // assets.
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
		
		descriptionText = text.addTextInstance( "1. Connect the trailer\n2. Reach the finish", 0, 0, 0.5f );
		descriptionText.parentUIObject = debriefPanel;
		descriptionText.positionFromTop( 0.28f );
		
		debriefPanel.addChild( startButton );
		debriefPanel.positionCenter();
    }

	void OnTriggerEnter(Collider collider)
	{
		Debug.Log (collider.name);

		// Completion requires this exact collider name. Any other contact is only written to the
		// log.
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

        	// Elapsed seconds to two decimals. For example, 3.2 to 48.7 gives "Time: 45.50".
        	timeText = text.addTextInstance( "Time: " + (Time.time - startTime).ToString("F2"), 0, 0, 0.5f );
		    timeText.parentUIObject = debriefPanel;
	        timeText.positionFromTop( 0.28f );

	        debriefPanel.addChild( nextLevelButton );

	        debriefPanel.hidden = false;
	        // The start button is still a child of the panel, so it is hidden rather than removed.
	        startButton.hidden = true;

	        Time.timeScale = 0;
		}
	}
	
	void nextLevelButtonPressed( UIButtonNGUI button )
	{
        // Time.time is frozen by the zero time scale set on completion, so this equals the
        // displayed time.
        PreviewLabs.PlayerPrefs.SetFloat("scorelvl4float", Time.time - startTime);
        PreviewLabs.PlayerPrefs.Flush();
        Application.LoadLevel( "Course_5" );
	}
	
	void startButtonPressed( UIButtonNGUI button )
	{
		startText.hidden = true;
		objectiveText.hidden = true;
		descriptionText.hidden = true;
		debriefPanel.hidden = true;
		
	    Time.timeScale = 1;

        // Recorded after resuming, so only unpaused driving is measured.
        startTime = Time.time;
    }
}
