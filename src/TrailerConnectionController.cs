/*
 * Couples a truck to a trailer by adding a CharacterJoint to the truck's root when its trigger
 * meets a collider named "Trailer Connection Point" and no such joint exists yet. The joint anchor
 * is picked by the truck root's name, twist is held to plus or minus 5, and the joint breaks under
 * large force or torque. ConnectTrailer repeats the same joint setup against the last collider
 * seen.
 */
using UnityEngine;

public class TrailerConnectionController : MonoBehaviour {
	
	public bool showGUI;
	
	Collider lastCollider;
	
	void Start () {
		showGUI = false;
	}
	
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider c)
    {
		lastCollider = c;
		Debug.Log(c.name);
		// The existing-joint check stops a second trigger entry from stacking another joint on a
		// truck that is already coupled.
		if(transform.root.gameObject.GetComponent<CharacterJoint>() == null)
		{
			if(c.name == "Trailer Connection Point")
			{
				//Connect to the trailer
				if(GameObject.Find("Truck And Trailer Icon"))
				{
					GameObject.Find("Truck And Trailer Icon").GetComponent<UITexture>().depth = 7;
				}
				
				// The trailer rigidbody must be non-kinematic for the joint to pull it;
				// TrainingCenterManagerNGUI makes it kinematic again when a job ends.
				c.gameObject.transform.root.gameObject.GetComponent<Rigidbody>().isKinematic = false;
				var joint = transform.root.gameObject.AddComponent<CharacterJoint>();
				joint.connectedBody = c.gameObject.transform.root.GetComponent<Rigidbody>();
				
				if(transform.root.name == "Truck 1" || transform.root.name == "Truck 1 With 3D Display")
				{
					joint.anchor = new Vector3(0.01157027f, 1.408473f, -1.504915f);
				}
				if(transform.root.name == "Truck 2")
				{
					joint.anchor = new Vector3(0.0f, 0.74f, -5.0f);
				}
				
				joint.axis.Set(1f,0f,0f);
				joint.swingAxis.Set(0f,1f,0f);
				
				// SoftJointLimit is a struct, so each limit is copied, edited and assigned back;
				// editing the copy alone would leave the joint unchanged.
				SoftJointLimit sj = joint.lowTwistLimit;
				sj.limit = -5;
				joint.lowTwistLimit = sj;
				
				sj = joint.highTwistLimit;
				sj.limit = 5;
				joint.highTwistLimit = sj;
				
				sj = joint.swing1Limit;
				sj.limit = 110;
				joint.swing1Limit = sj;
				
				sj = joint.swing2Limit;
				sj.limit = 0;
				joint.swing2Limit = sj;
				
				joint.breakForce = 25000;
	            joint.breakTorque = 250000;
				
				c.gameObject.transform.root.gameObject.GetComponent<Rigidbody>().isKinematic = false;
			}
		}
		// Set on every trigger entry, whether or not a joint was added.
		showGUI = true;
    }
	
    void OnTriggerExit()
    {
    }
	
	/// <summary>
	/// Needs lastCollider set by an earlier trigger entry; otherwise lastCollider is null here.
	/// </summary>
	void ConnectTrailer()
	{
		var joint = transform.root.gameObject.AddComponent<CharacterJoint>();
		joint.connectedBody = lastCollider.gameObject.transform.root.GetComponent<Rigidbody>();
		
		if(transform.root.name == "Truck 1")
		{
			joint.anchor = new Vector3(0.01157027f, 1.408473f, -1.504915f);
		}
		if(transform.root.name == "Truck 2")
		{
			joint.anchor = new Vector3(0.0f, 0.74f, -5.0f);
		}
		
		joint.axis.Set(1f,0f,0f);
		joint.swingAxis.Set(0f,1f,0f);
		
		SoftJointLimit sj = joint.lowTwistLimit;
		sj.limit = -5;
		joint.lowTwistLimit = sj;
		
		sj = joint.highTwistLimit;
		sj.limit = 5;
		joint.highTwistLimit = sj;
		
		sj = joint.swing1Limit;
		sj.limit = 110;
		joint.swing1Limit = sj;
		
		sj = joint.swing2Limit;
		sj.limit = 0;
		joint.swing2Limit = sj;
		
		joint.breakForce = 25000;
		joint.breakTorque = 250000;
	}
}
