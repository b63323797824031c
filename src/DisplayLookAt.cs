using UnityEngine;

/// <summary>
/// Cockpit camera helper: when focused it turns toward a chosen marker and zooms to that marker's
/// field of view, otherwise it eases back to the parent's rotation and the starting field of view.
/// </summary>
public class DisplayLookAt : MonoBehaviour {

	// The target marker.
	public Transform target;
	public Transform targetZaslon;
	public float fovZaslon;
	public Transform targetLevo;
	public float fovLevo;
	public Transform targetDesno;
	public float fovDesno;
	public bool gledamoVZaslon;
	// Speed of the camera when it's following a target
	// Field of View of the camera when it's following a target
	public float speed = 1f;
	public float fov = 18;
		
	//Original fov
	public float zacetniFov = 60;

	Transform mTrans;

	// Use this for initialization
	void Start () 
	{
		mTrans = transform;
	}
	
	void LateUpdate()
	{
		if (gledamoVZaslon == true)
		{
			if (target != null)
			{
			
				// Direction to the target
				Vector3 dir = target.position - mTrans.position;
				float mag = dir.magnitude;

				// Skips the rotation when the camera sits on the target, where the look direction
				// would be near zero length.
				if (mag > 0.001f)
				{
					// Make the camera look in that direction
					Quaternion rotation = Quaternion.LookRotation(dir);
					// The blend factor is clamped to 1 so a long frame snaps to the target instead
					// of overshooting.
					mTrans.rotation = Quaternion.Slerp(mTrans.rotation, rotation, Mathf.Clamp01(speed * Time.deltaTime));
				}

				// Smoothly interpolate to the target's field of view
				GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, fov, 1f * Time.deltaTime);
			}			
		}
		else
		{
			// Smoothly go back to the original fov
			GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, zacetniFov, 1f * Time.deltaTime);
			// Rotation eases back to the parent's orientation, so the camera ends aligned with the
			// vehicle.
			GetComponent<Camera>().transform.rotation = Quaternion.Slerp(mTrans.rotation, this.transform.parent.rotation, Mathf.Clamp01(speed * Time.deltaTime));
		}
				
	}
	
	/// <summary>
	/// Each focus method sets both the marker and its field of view; focus stays on until
	/// ResetirajPogled is called.
	/// </summary>
	public void PoglejVZaslon() 
	{
		if (gledamoVZaslon == false)
		{
			gledamoVZaslon = true;
		}
		
		target = targetZaslon;
		fov = fovZaslon;
	}
	
	public void PoglejLevo()
	{
		if (gledamoVZaslon == false)
		{
			gledamoVZaslon = true;
		}
		
		target = targetLevo;
		fov = fovLevo;
	}
	
	public void PoglejDesno()
	{
		if (gledamoVZaslon == false)
		{
			gledamoVZaslon = true;
		}
		
		target = targetDesno;
		fov = fovDesno;
	}
	
	public void ResetirajPogled()
	{
		gledamoVZaslon = false;
	}
}
