/*
 * Drives the second course: a paused objective briefing, a timed run, then a completion panel.
 * Start sets time scale to zero and builds the panel from the SD or HD toolkit, chosen by screen
 * width. The Start button hides the briefing, resumes time and records startTime. Any trigger
 * contact reopens the panel with the elapsed time and a Next level button. That button saves the
 * time under "scorelvl2float" and loads Course_3.
 */
using System;
using UnityEngine;

public class Course_2 : MonoBehaviour
{		
	public UIToolkit uiToolkitSD;
	public UIToolkit uiToolkitHD;
	public UIToolkit textToolkit;
	public UIToolkit textToolkitHD;
    /// <summary>
    /// Chosen once in Start. The trigger and button handlers reuse it when they create new widgets.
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
		// The scene stays frozen until the Start button is pressed.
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

		// The same art is passed for the last two slices, so the panel's middle and bottom look
		// alike.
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
		
		// "\n" splits the objective into two lines within one text instance.
		descriptionText = text.addTextInstance( "1. Drive to the finish\n2. Avoid the obstacles", 0, 0, 0.5f );
		descriptionText.parentUIObject = debriefPanel;
		descriptionText.positionFromTop( 0.28f );
		
		debriefPanel.addChild( startButton );
		debriefPanel.positionCenter();
    }

	/// <summary>
	/// Reacts to whatever collider enters, since no name is checked here. Repeat contacts add more
	/// widgets to the panel.
	/// </summary>
	void OnTriggerEnter(Collider collider)
	{
		Debug.Log (collider.name);
		
		nextLevelButton = UIButtonNGUI.create( uiQualityChanger, "Empty Button.png", "Empty Button Down.png", 0, 0 );
		nextLevelButton.onTouchUpInside += new Action<UIButtonNGUI>( nextLevelButtonPressed );
		nextLevelText = text.addTextInstance( "Next level", 0, 0, 0.5f );
		nextLevelText.parentUIObject = nextLevelButton;
		nextLevelText.positionCenter();
		
		objectiveText.text = "         LEVEL COMPLETED";
		// start is off, objective is on
		objectiveText.hidden = false;
		
		// Shown with two decimals and no unit. For example, startTime 1.0 and Time.time 23.456
		// gives "Time: 22.46".
		timeText = text.addTextInstance( "Time: " + (Time.time - startTime).ToString("F2"), 0, 0, 0.5f );
		timeText.parentUIObject = debriefPanel;
		timeText.positionFromTop( 0.28f );
		
		// The start button stays a panel child but is hidden below, so only Next level is visible.
		debriefPanel.addChild( nextLevelButton );
		
		debriefPanel.hidden = false;
		startButton.hidden = true;
		
	    // Pausing freezes Time.time, which keeps the later saved score equal to the displayed one.
	    Time.timeScale = 0;
	}
	
	void nextLevelButtonPressed( UIButtonNGUI button )
	{
        PreviewLabs.PlayerPrefs.SetFloat("scorelvl2float", Time.time - startTime);
        PreviewLabs.PlayerPrefs.Flush();
        Application.LoadLevel( "Course_3" );
	}
	
	void startButtonPressed( UIButtonNGUI button )
	{
		startText.hidden = true;
		objectiveText.hidden = true;
		descriptionText.hidden = true;
		debriefPanel.hidden = true;
		
	    Time.timeScale = 1;


        // Taken after the time scale is restored, so the clock counts only unpaused play.
        startTime = Time.time;
	}
}
