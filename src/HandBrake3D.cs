/*
 * Finds the truck's MobileCarController at Start. HandBrake then flips a rotation tween, the
 * handbrake flag and a warning label together.
 */
using UnityEngine;

public class HandBrake3D : MonoBehaviour {
	public MobileCarController mcc;
	public GameObject warningLabel;
	
	
	// Use this for initialization
	void Start () {
		// The editor scene spawns the truck with Instantiate, which adds '(Clone)' to its name.
		if(Application.loadedLevelName == "LevelEditor") {
			mcc = GameObject.Find("Truck 1 With 3D Display(Clone)").GetComponent<MobileCarController>();
		}
		else {
			mcc = GameObject.Find("Truck 1 With 3D Display").GetComponent<MobileCarController>();
		}
	}

	public void HandBrake() {
		gameObject.GetComponent<TweenRotation>().Toggle();
		mcc.handbrakeEngaged = !mcc.handbrakeEngaged;
		warningLabel.SetActive(!warningLabel.activeSelf);
	}

}
