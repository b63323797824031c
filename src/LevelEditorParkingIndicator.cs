/*
 * Any collider entering this trigger reports a delivery to the LevelEditor on the 'Level Editor'
 * object.
 */
using UnityEngine;

public class LevelEditorParkingIndicator : MonoBehaviour {

	void OnTriggerEnter(Collider col) {
		GameObject.Find("Level Editor").GetComponent<LevelEditor>().TrailerDelivered();
	}
}
