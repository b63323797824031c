/*
 * Snaps its own rigidbody onto a tow connection point, then after a short delay releases it and
 * destroys its joint and its whole object; it also keeps the rigidbody of any object whose root
 * name contains "Truck" entering its trigger, and can reload the current scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestConnector : MonoBehaviour {

	public Transform towConnectionPoint;
	public Rigidbody rb;
	public Rigidbody truckRb;


    void Start() {
        // Unparenting makes the later moves act in world space, free of any former parent's
        // motion.
        transform.parent = null;
        rb = GetComponent<Rigidbody>();
    }
    

	void Update() {

    }

    public void RestartScene() {
        Application.LoadLevel(Application.loadedLevel);
    }
	void OnTriggerEnter(Collider col) {
		Debug.Log(col.transform.root.name);
		if (col.transform.root.name.Contains("Truck")) {
			truckRb = col.GetComponent<Rigidbody> ();
		}
	}

	void OnTriggerStay(Collider col) {
		if (truckRb == null) {
			return;
		}
	}

	public void connect() {
		rb.MoveRotation(towConnectionPoint.rotation);
		rb.MovePosition (towConnectionPoint.position);
		StartCoroutine (removeJoint ());
	}

	IEnumerator removeJoint() {
		yield return new WaitForSeconds (0.2f);
		rb.isKinematic = false;
		Destroy (rb.GetComponent<FixedJoint> ());
		Destroy (rb.gameObject);
	}
}
