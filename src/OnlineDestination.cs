/*
 * Completes a delivery when the truck's connection point enters this trigger; the parent object
 * must carry OnlineCareer.
 */
using UnityEngine;

public class OnlineDestination : MonoBehaviour {

	void Start (){
	}

	void Update (){
	}

	void OnTriggerEnter (Collider collider){
		if (collider.name == "Trailer Connection Point"){
			transform.parent.GetComponent<OnlineCareer>().trailerDelivered();
			transform.parent.GetComponent<OnlineCareer>().DisplayMessageWindow();
		}
	}
}
