using UnityEngine;

public class EuropeanRoadsCareerDestination : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider collider)
	{		
		//Check if the trailer's connection point reached the destination
		if(collider.name == "Trailer Connection Point")
		{
			// Expects an EuropeanRoadsCareerGameManager on the parent object; without one this
			// line throws.
			transform.parent.GetComponent<EuropeanRoadsCareerGameManager>().trailerDelivered();
			
			//Display victory message
			transform.parent.GetComponent<EuropeanRoadsCareerGameManager>().displayMessage("Job Completed!", "Continue", false);
		}
		
	}
}
