/*
 * At start, tests whether the saved key "hugelevelunlocked" exists.
 */
using UnityEngine;

public class VungleMainMenu : MonoBehaviour {
	
	void Start () 
	{
	if(!PreviewLabs.PlayerPrefs.HasKey("hugelevelunlocked"))
	{
	}
		
	}
}
