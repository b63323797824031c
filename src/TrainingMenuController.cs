/*
 * Handles the training menu buttons: one swaps the button container for the challenge grid in
 * place, and the others hide the menu, show the loading screen texture and load another scene by
 * name.
 */
using UnityEngine;

public class TrainingMenuController : MonoBehaviour {
	
	public GameObject container;
	public GameObject grid;
	
	public GameObject backButton;
	
	public GUITexture loadingScreen;
	
	void Start ()
	{
		
	}
	
	public void TrainingChallengesPressed()
	{
		container.SetActive(false);
		grid.SetActive(true);
	}
	
	public void OnlineChallengesPressed()
	{
		backButton.SetActive(false);
		container.SetActive(false);
		loadingScreen.enabled = true;
		Application.LoadLevel("OnlineChallenges");
	}
	
	public void ChallengeMakerPressed()
	{
		backButton.SetActive(false);
		container.SetActive(false);
		loadingScreen.enabled = true;
		Application.LoadLevel("ChallengeMaker");
	}
	
	public void BackPressed()
	{
		backButton.SetActive(false);
		container.SetActive(false);
		// Also hides the grid, which may be showing after TrainingChallengesPressed.
		grid.SetActive(false);
		loadingScreen.enabled = true;
		Application.LoadLevel("MainMenu");
	}
}
