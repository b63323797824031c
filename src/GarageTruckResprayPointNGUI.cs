/*
 * Opens the parent's respray window while any collider is inside this trigger and closes it on
 * exit.
 */
using UnityEngine;

public class GarageTruckResprayPointNGUI : MonoBehaviour {
	
	void OnTriggerEnter(Collider c) {
		transform.parent.GetComponent<TrainingCenterManagerNGUI>().DisplayResprayWindow();
	}
	
	void OnTriggerExit(Collider c) {
		transform.parent.GetComponent<TrainingCenterManagerNGUI>().CloseResprayWindow();
	}
}
