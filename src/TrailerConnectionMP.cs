using UnityEngine;

/// <summary>
/// Hitches a trailer by adding a CharacterJoint to this object's root when a collider named
/// "Trailer Connection Point" enters the trigger.
/// </summary>
public class TrailerConnectionMP : MonoBehaviour {
	
	public bool showGUI;
	
	Collider lastCollider;
	
	// Use this for initialization
	void Start () {
		showGUI = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// lastCollider is kept for ConnectTrailer. A joint is added only if the root has none, so there
	/// is one hitch per truck. showGUI turns on for any collider.
	/// </summary>
	void OnTriggerEnter ( Collider c  ) 
	{
		lastCollider = c;
		Debug.Log(c.name);
		if (this.gameObject.transform.root.gameObject.GetComponent<CharacterJoint>() == null && c.name == "Trailer Connection Point")
		{
			if(GameObject.Find("Truck And Trailer Icon"))
			{
				GameObject.Find("Truck And Trailer Icon").GetComponent<UITexture>().depth = 7;
			}
			
			// The trailer root needs a Rigidbody to become the connected body, and it must be
			// non-kinematic for the joint to pull it.
			c.gameObject.transform.root.gameObject.GetComponent<Rigidbody>().isKinematic = false;
			Debug.Log(c.gameObject.transform.root.name);
			CharacterJoint joint = this.gameObject.transform.root.gameObject.AddComponent<CharacterJoint>();
			joint.autoConfigureConnectedAnchor = true;
			joint.connectedBody = c.gameObject.transform.root.GetComponent<Rigidbody>();
			// Unity removes the joint once this force is exceeded.
			joint.breakForce = 1500000.0f; // Max load that this connection can take
			if(this.gameObject.transform.root.name == "Truck 1" || this.gameObject.transform.root.name == "Truck 1 With 3D Display")
			{
				joint.anchor = new Vector3(0.01157027f, 1.408473f, -1.504915f);
			}
			// This anchor, in the truck root's local space, applies to every truck except roots
			// named "Truck 2" or containing "MP US Truck".
			joint.anchor = new Vector3(0.01157027f, 1.408473f, -1.504915f);
			joint.connectedAnchor = new Vector3(0.01157027f, 1.408473f, -1.504915f);
			if(this.gameObject.transform.root.name == "Truck 2")
			{
				joint.anchor = new Vector3(0.00f, 0.74f, -5.00f);
			}
			if(this.gameObject.transform.root.name.Contains("MP US Truck"))
			{
				joint.anchor = new Vector3(0.00f, 0.74f, -5.00f);
			}
			joint.axis.Set(1, 0, 0); // Third axis, left and right movemnt of the trailer
			joint.swingAxis.Set(0, 1, 0); // This axis front left, front right, up and down movement of the trailer
			// SoftJointLimit is a struct, so it is copied, edited and assigned back. Twist is held
			// to ±5 degrees, swing1 to 110, and swing2 of 0 locks the second swing axis.
			SoftJointLimit tempTwistLimitLow = joint.lowTwistLimit;
			tempTwistLimitLow.limit = -5.0f;
			joint.lowTwistLimit = tempTwistLimitLow;
			SoftJointLimit tempTwistLimitHigh = joint.highTwistLimit;
			tempTwistLimitHigh.limit = 5.0f;
			joint.highTwistLimit = tempTwistLimitHigh;
			SoftJointLimit tempSwing1Limit = joint.swing1Limit;
			tempSwing1Limit.limit = 110.0f;
			joint.swing1Limit = tempSwing1Limit;
			SoftJointLimit tempSwing2Limit = joint.swing2Limit;
			tempSwing2Limit.limit = 0.0f;
			joint.swing2Limit = tempSwing2Limit;
			
			c.gameObject.transform.root.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		}
		showGUI = true;
	}
	
	void OnTriggerExit () 
	{
	}
	
	/// <summary>
	/// Uses lastCollider from the last trigger enter, so a trigger must have fired first. It sets
	/// lower break limits than OnTriggerEnter: force 25000, torque 250000.
	/// </summary>
	void ConnectTrailer(){
		CharacterJoint joint = this.gameObject.transform.root.gameObject.AddComponent<CharacterJoint>();
			joint.connectedBody = lastCollider.gameObject.transform.root.GetComponent<Rigidbody>();
			if(this.gameObject.transform.root.name == "Truck 1")
			{
				joint.anchor = new Vector3(0.01157027f, 1.408473f, -1.504915f);
			}
			joint.anchor = new Vector3(0.01157027f, 1.408473f, -1.504915f);
			if(this.gameObject.transform.root.name == "Truck 2")
			{
				joint.anchor = new Vector3(0.00f, 0.74f, -5.00f);
			}
			joint.axis.Set(1, 0, 0);
			joint.swingAxis.Set(0, 1, 0);
			SoftJointLimit tempTwistLimitLow = joint.lowTwistLimit;
			tempTwistLimitLow.limit = -5.0f;
			joint.lowTwistLimit = tempTwistLimitLow;
			SoftJointLimit tempTwistLimitHigh = joint.highTwistLimit;
			tempTwistLimitHigh.limit = 5.0f;
			joint.highTwistLimit = tempTwistLimitHigh;
			SoftJointLimit tempSwing1Limit = joint.swing1Limit;
			tempSwing1Limit.limit = 110.0f;
			joint.swing1Limit = tempSwing1Limit;
			SoftJointLimit tempSwing2Limit = joint.swing2Limit;
			tempSwing2Limit.limit = 0.0f;
			joint.swing2Limit = tempSwing2Limit;
			joint.breakForce = 25000f;
			joint.breakTorque = 250000f;
	}	
}
