/*
 * Shows the local time on the attached UILabel, refreshing it immediately and then every 30
 * seconds.
 */
using UnityEngine;
using System;

public class CurrentTime : MonoBehaviour {

	
	UILabel timeLabel;
	
	
	void Start () 
	{
		timeLabel = this.GetComponent<UILabel>();
		
		InvokeRepeating("RefreshTimeLabel", 0.0f, 30.0f);
	}
	
	void Update () 
	{
	}
	
	void RefreshTimeLabel () 
	{
		timeLabel.text = DateTime.Now.ToShortTimeString();
	}
}
