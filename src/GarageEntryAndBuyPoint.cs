/*
 * While no 'careerGarageDemo' key is stored, entering this trigger shows a fixed garage sale
 * message with a Buy button on the parent's career manager, and leaving it hides the message.
 */
using UnityEngine;

public class GarageEntryAndBuyPoint : MonoBehaviour {
	
	void OnTriggerEnter(Collider c) {
		if(!PreviewLabs.PlayerPrefs.HasKey("careerGarageDemo")) {
			// CareerGameManager is used when present. Otherwise the parent is expected to carry an
			// EuropeanRoadsCareerGameManager.
			if(transform.parent.GetComponent<CareerGameManager>())
				transform.parent.GetComponent<CareerGameManager>().displayMessage("Property: Garage\nCost: $15.000", "Buy", true);
			else
				transform.parent.GetComponent<EuropeanRoadsCareerGameManager>().displayMessage("Property: Garage\nCost: $15.000", "Buy", true);
		}
	}
	
	void OnTriggerExit(Collider c) {
		if(!PreviewLabs.PlayerPrefs.HasKey("careerGarageDemo")) {
			if(transform.parent.GetComponent<CareerGameManager>())
				transform.parent.GetComponent<CareerGameManager>().hideMessageOnColliderExit();
			else
				transform.parent.GetComponent<EuropeanRoadsCareerGameManager>().hideMessageOnColliderExit();
		}
	}
}
