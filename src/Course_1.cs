/*
 * Runs a single course as a paused briefing, a timed drive and a completion screen. Start freezes
 * time and builds a panel with the objective and a Start button. startButtonPressed hides that
 * panel, unfreezes time and stamps startTime. A trigger contact turns the same panel into a
 * results view showing the elapsed time. nextLevelButtonPressed saves that time and loads
 * Course_2. Every handler uses the toolkit and font chosen in Start, so Start must run first.
 */
using System;
using UnityEngine;

public class Course_1 : MonoBehaviour
{		
	public UIToolkit uiToolkitSD;
	public UIToolkit uiToolkitHD;
	public UIToolkit textToolkit;
	public UIToolkit textToolkitHD;
    /// <summary>
    /// Holds either the SD or the HD toolkit, picked in Start. Every sprite built in this class
    /// comes from it.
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
    /// Time.time at the moment play began. Each displayed or saved time is Time.time minus this.
    /// </summary>
    float startTime;
										
	void Start()
	{
        Time.timeScale = 0;

        // Screens up to 480 pixels wide get the SD toolkit and the 1x font. Wider screens get HD
        // art and the 2x font.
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
            // Against the SD values, the first two HD insets roughly double (70 to 150, 18 to 37)
            // to suit the larger art.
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
		
		descriptionText = text.addTextInstance( "1. Drive to the finish", 0, 0, 0.5f );
		descriptionText.parentUIObject = debriefPanel;
		descriptionText.positionFromTop( 0.28f );
			
		debriefPanel.addChild( startButton );
		debriefPanel.positionCenter();
    }

	/// <summary>
	/// Accepts any trigger contact, with no name check. Each contact builds another button and
	/// another time text.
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
			
		// Example: Start pressed at Time.time 2.5 and a contact at 40.25 shows "Time: 37.75 s".
		// The text takes the 0.28 slot left empty by the hidden description.
		timeText = text.addTextInstance( "Time: " + (Time.time - startTime).ToString("F2") + " s", 0, 0, 0.5f );
		timeText.parentUIObject = debriefPanel;
		timeText.positionFromTop( 0.28f );
				
		debriefPanel.addChild( nextLevelButton );
			
		debriefPanel.hidden = false;
		startButton.hidden = true;
			
	    // A zero time scale also freezes Time.time, so the value saved when Next level is pressed
	    // equals the one shown.
	    Time.timeScale = 0;
	}
	
	void nextLevelButtonPressed( UIButtonNGUI button )
	{
        // Flush writes the value out before the scene change tears this object down.
        PreviewLabs.PlayerPrefs.SetFloat("scorelvl1float", Time.time - startTime);
        PreviewLabs.PlayerPrefs.Flush();
		Application.LoadLevel( "Course_2" );
	}
	
	void startButtonPressed( UIButtonNGUI button )
	{
		startText.hidden = true;
		objectiveText.hidden = true;
		descriptionText.hidden = true;
		debriefPanel.hidden = true;
			
	    Time.timeScale = 1;

        startTime = Time.time;
    }

	/// <summary>
	/// Hides whichever NGUI button raised the click, resumes play and restarts the clock from now.
	/// </summary>
	public void NGUIContinueClicked()
	{
		// Turn off the NGUI help display
        UIButton.current.gameObject.SetActive(false);
		
		// Restart
        Time.timeScale = 1;
        startTime = Time.time;
	}
}
