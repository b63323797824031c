/*
 * While no 'careerGarageDemo' key is stored, any collider entering this trigger opens the parent's
 * garage buy window, and leaving it closes the window.
 */
using UnityEngine;

public class GarageBuyPointNGUI : MonoBehaviour {
	
	void OnTriggerEnter(Collider c) {
		if(!PreviewLabs.PlayerPrefs.HasKey("careerGarageDemo")) {
			transform.parent.GetComponent<TrainingCenterManagerNGUI>().DisplayGarageBuyWindow();	
		}
	}
	
	void OnTriggerExit(Collider c) {
		if(!PreviewLabs.PlayerPrefs.HasKey("careerGarageDemo")) {
			transform.parent.GetComponent<TrainingCenterManagerNGUI>().CloseGarageBuyWindow();	
		}
	}
}
