using UnityEngine;

/// <summary>
/// Trigger zone that shows the garage purchase message until the garage key is saved.
/// </summary>
public class GarageEntryAndBuyPoint : MonoBehaviour {
	
	void OnTriggerEnter(Collider c) {
		if(!PreviewLabs.PlayerPrefs.HasKey("careerGarageDemo")) {
			transform.parent.GetComponent<CareerGameManager>().displayMessage("Property: Garage\nCost: $15.000", "Buy", true);
		}
	}
	
	void OnTriggerExit(Collider c) {
		if(!PreviewLabs.PlayerPrefs.HasKey("careerGarageDemo")) {
			transform.parent.GetComponent<CareerGameManager>().hideMessageOnColliderExit();
		}
	}
}
