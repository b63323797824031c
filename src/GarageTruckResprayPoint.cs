using UnityEngine;

/// <summary>
/// Shows the respray panel while something is inside the trigger.
/// </summary>
public class GarageTruckResprayPoint : MonoBehaviour {
	
	void OnTriggerEnter(Collider c) {
		// Requires a CareerGameManager on the parent object.
		transform.parent.GetComponent<CareerGameManager>().displayResprayPanel();
	}
	
	void OnTriggerExit(Collider c) {
		transform.parent.GetComponent<CareerGameManager>().hideResprayPanel();
	}
}
