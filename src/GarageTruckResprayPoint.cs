/*
 * Shows the parent career manager's respray panel while a collider is inside this trigger, with no
 * stored-key check.
 */
using UnityEngine;

public class GarageTruckResprayPoint : MonoBehaviour {
	
	void OnTriggerEnter(Collider c) {
		// Requires a CareerGameManager or an EuropeanRoadsCareerGameManager on the parent object.
		if(transform.parent.GetComponent<CareerGameManager>())
			transform.parent.GetComponent<CareerGameManager>().displayResprayPanel();
		else
			transform.parent.GetComponent<EuropeanRoadsCareerGameManager>().displayResprayPanel();
	}
	
	void OnTriggerExit(Collider c) {
		// Uses the same manager choice as on enter, so the panel closes on the manager that opened
		// it.
		if(transform.parent.GetComponent<CareerGameManager>())
			transform.parent.GetComponent<CareerGameManager>().hideResprayPanel();
		else
			transform.parent.GetComponent<EuropeanRoadsCareerGameManager>().hideResprayPanel();
	}
}
