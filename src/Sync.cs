using UnityEngine;

/// <summary>
/// Sends this object's pose. Remote copies snap to the received rotation but ease toward the
/// received position in Update.
/// </summary>
public class Sync : MonoBehaviour {
	
	public NetworkView nw;
	
	private Vector3 trueLoc = Vector3.zero; //varriable to store true position
	private Quaternion trueRot = Quaternion.identity; //variable to store true rotation
	
	
	/// <summary>
	/// Targets start at the spawn pose, so remote copies don't drift toward the origin before the
	/// first packet.
	/// </summary>
	private void Awake()
	{
		//Cache our current position and rotation
		trueLoc = transform.position;
		trueRot = transform.rotation;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnSerializeNetworkView(BitStream bitStream, NetworkMessageInfo networkMessageInfo)
	{
		Vector3 locationUpToDate = transform.position;
		Quaternion rotationUpToDate = transform.rotation; //Cache our current state
		
		if (bitStream.isReading) //We're just receiving the game data from the server
		{
			if (!nw.isMine) //Only do this if it's not us sending this package
			{
				bitStream.Serialize(ref trueLoc); //Set the last received position
				bitStream.Serialize(ref trueRot); //Set the last recieved rotation
				transform.rotation = trueRot; //Update current rotation
			}
			
		}
		else //We're sending the gamenetwork out
		{
			//We need to call serialize again or else we get errors! (since we are both sending and receiving...)
			bitStream.Serialize(ref locationUpToDate); //Send our current position
			bitStream.Serialize(ref rotationUpToDate); //Send our current rotation
		}
		
		
	}
	// Update is called once per frame
	void Update () {
		
	
		
		// At 60 fps, 0.0167 * 5 ≈ 0.083, so about 8% of the remaining gap closes per frame.
		if (!nw.isMine)
		{
			//If it's not our gameobject, slowly lerp to it's place!
			transform.position = Vector3.Lerp(transform.position, trueLoc, Time.deltaTime * 5);
		}
	}
}
