using UnityEngine;

public class CameraChanger : MonoBehaviour
{
	public Camera interiorCam;						// the interior camera
	public Camera exteriorCam;						// the exterior camera
	
	void Start()
	{
		// Starts on the interior view with exactly one camera enabled.
		interiorCam.enabled = true;
		exteriorCam.enabled = false;
	}
	
	
	void OnGUI()
	{
		//send a GUI message to see if the player wants to change cameras
		if (GUI.Button(new Rect(10,10,110,30),("Change Camera")))
		{
			// Flipping both keeps them opposite, so one camera stays active.
			interiorCam.enabled = !interiorCam.enabled;
			exteriorCam.enabled = !exteriorCam.enabled;
		}
	}
}
