using UnityEngine;

/// <summary>
/// Generic course controller that derives its course number from the scene name instead of
/// hard-coding it.
/// </summary>
public class Course_Manager_NGUI : MonoBehaviour
{

	/// <summary>
	/// Only the last character of the scene name is taken, so "Course_7" gives "7"; a two-digit
	/// course number would be read as its last digit.
	/// </summary>
	private string currentCourseNumber;
	private float startTime;

	//references
	private GameObject startButton;
	private UILabel trainingLabel;
	private UILabel objectiveLabel;
	private GameObject nextLevelButton;
	
	void Start ()
	{
        //Pause Game
        Time.timeScale = 0.0f;
        
        //initialise currentCourse
        currentCourseNumber = Application.loadedLevelName.Substring( Application.loadedLevelName.Length - 1);

        //get references
        startButton = GameObject.Find("Control - Simple Button");
        trainingLabel = GameObject.Find("Training").GetComponent<UILabel>();
        objectiveLabel = GameObject.Find("Objective").GetComponent<UILabel>();
        nextLevelButton = GameObject.Find("Next Level Button");

       //Hide unwanted UI elements
        nextLevelButton.SetActive(false);
	
	}
	
	public void StartPressed ()
	{
        //Hide Start button
        UIButton.current.gameObject.SetActive(false);

        //unpause game
        Time.timeScale = 1.0f;
        // Timing starts on the Start press, after the paused objectives screen.
        startTime = Time.time;

	}
    
    public void NextLevelPressed()
    {
        // Builds the same key format as the per-course scripts, e.g. course 7 gives
        // "scorelvl7float".
        PreviewLabs.PlayerPrefs.SetFloat("scorelvl" + currentCourseNumber+ "float", Time.time - startTime);
        PreviewLabs.PlayerPrefs.Flush();
        
        // int.Parse throws if the scene name does not end in a digit.
        if(int.Parse(currentCourseNumber) == 9)
            Application.LoadLevel("MainMenu");
        else
        Application.LoadLevel("Course_" + (int.Parse(currentCourseNumber) + 1));
	}
    
    void OnTriggerEnter(Collider collider)
	{
		//show victory stuff;
        startButton.SetActive(true);
        // The button stays shown with the results but takes no second Start, which would restart
        // the clock.
        startButton.GetComponent<UIButton>().isEnabled = false;
		// Any collider entering this trigger completes the course; no name is checked here.
		nextLevelButton.SetActive(true);
		trainingLabel.text = "Level completed!";
		objectiveLabel.text = "Well done!\n Time: " + (Time.time - startTime).ToString("F2") +" s";
		
		//pause game
		Time.timeScale = 0f;
	}

}
