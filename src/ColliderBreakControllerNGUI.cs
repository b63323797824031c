/*
 * When a joint breaks, calls trailerDestroyed and then DisplayTrailerDestroyedWindow on the
 * TrainingCenterManagerNGUI of "Training Center Manager NGUI".
 */
using UnityEngine;

public class ColliderBreakControllerNGUI : MonoBehaviour
{
	void OnJointBreak(float breakForce)
	{
		GameObject trainingManager = GameObject.Find("Training Center Manager NGUI");
		trainingManager.GetComponent<TrainingCenterManagerNGUI>().trailerDestroyed();
		trainingManager.GetComponent<TrainingCenterManagerNGUI>().DisplayTrailerDestroyedWindow();
	}
}
