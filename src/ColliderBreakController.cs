/*
 * When a joint on this object breaks, finds the object named "Career Game Manager" and calls
 * trailerDestroyed and then displayMessage on its CareerGameManager, or, lacking one, on its
 * EuropeanRoadsCareerGameManager.
 */
using UnityEngine;

public class ColliderBreakController : MonoBehaviour
{
	void OnJointBreak(float breakForce)
	{
		GameObject careerManager = GameObject.Find("Career Game Manager");
		if(careerManager.GetComponent<CareerGameManager>())
		{
			careerManager.GetComponent<CareerGameManager>().trailerDestroyed();
			careerManager.GetComponent<CareerGameManager>().displayMessage("Mission failed!\nCargo destroyed!", "Continue");
		}
		else
		{
			careerManager.GetComponent<EuropeanRoadsCareerGameManager>().trailerDestroyed();
			careerManager.GetComponent<EuropeanRoadsCareerGameManager>().displayMessage("Mission failed!\nCargo destroyed!", "Continue");
		}
	}
}
