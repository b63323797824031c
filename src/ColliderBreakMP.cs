using UnityEngine;

public class ColliderBreakMP : MonoBehaviour
{
	/// <summary>
	/// The online version of the break handler. It looks up "Online Career Manager" by exact name.
	/// </summary>
	void OnJointBreak(float breakForce)
	{
		GameObject careerManager = GameObject.Find("Online Career Manager");
		careerManager.GetComponent<OnlineCareer>().trailerDestroyed();
		careerManager.GetComponent<OnlineCareer>().DisplayTrailerDestroyedWindow();
	}
}
