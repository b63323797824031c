using UnityEngine;

// smoothly follows another object at a variable height and distance
public class CameraSmoothFollow : MonoBehaviour
{
	public Transform target;				//the transform your camera will be following
	
	public float distance = 10.0f;			// how far back you want the camera
	public float height = 5.0f;				// how high above the target the camera should be
	public float heightDamping = 2.0f;		// how quickly the camera raises or lowers to reach the correct height. Increase if the camera is slow to get where it needs to be at the beginning of the game or level

	public float rotationDamping = 3.0f;	// how quickly the camera rotates around the target to reach the correct rotation. Increase if the target is spinning or on a rolling surface in the game to keep the camera where it should be
	
	/// <summary>
	/// LateUpdate runs after the target has moved this frame, so the camera does not lag a frame
	/// behind.
	/// </summary>
	void LateUpdate()
	{
		if (!target)	// if the target object is not attached or is not there, return (so the console doesn't tell you there is an error - it's good to avoid those)
			return;

		var wantedRotationAngle = target.eulerAngles.y;						// our rotation angle
		var wantedHeight = target.position.y + height;						// how high is the camera supposed to be

		var currentRotationAngle = transform.eulerAngles.y;					// what is the current rotation angle
		var currentHeight = transform.position.y;							// and the current height

		// LerpAngle wraps at 360, so going from 350 to 10 turns 20 degrees rather than 340. With
		// damping 3 at 60 fps, each frame closes 5% of the gap.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);		// move toward the wanted angle over time, damping over multiple frames
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);								// the same thing here

		// Only yaw is followed, so the target's pitch and roll never tilt the camera.
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);	// now set the current rotation angle, to let us know where the camera is, remembering to account for the damping

		transform.position = target.position;									// keep the camera in the same place as the target, by setting the camera position to be the same (you'll never see this happen, but it's necessary)
		// The position is rebuilt from the target every frame, so only angle and height are damped
		// and the horizontal distance is always exact.
		transform.position -= currentRotation * Vector3.forward * distance;		// move back our distance from the target

		var currentPosition = transform.position;								//then set the last vector to have our current, damped height from above
		currentPosition.y = currentHeight;										
		transform.position = currentPosition;									

		transform.LookAt (target);												// look at the target so we know what we're following

	}
}
