/*
 * Draws one button that loads the TrainingCenter scene when clicked.
 */
using UnityEngine;

public class MainMenuGUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

void OnGUI()
{
	if(GUI.Button(new Rect(100,100,100,100),"Drive!"))
	{
	Application.LoadLevel("TrainingCenter");	
	}
}

}
