/*
 * Trailer copies owned by other players go kinematic and lose their wheels, colliders and physics.
 * The owner's copy registers with OnlineCareer, which destroys it on delivery or loss.
 */
using UnityEngine;

public class NetworkTrailer : MonoBehaviour
{
	public Wheel[]		wheels;
	public Collider[]	colliders;
	
	void Start (){
    	if (!GetComponent<NetworkView>().isMine) {
        
			GetComponent<Rigidbody>().isKinematic = true;
			// Assumes wheels holds at least six entries.
			for (int i = 0; i < 6; i++)
				Destroy(wheels[i]);
			for (int i = 0; i < colliders.Length; i++)
				colliders[i].enabled = false;
				
			Destroy(GetComponent<CarDynamics>());
			Destroy(GetComponent<Axles>());
			
		}
		else if (GetComponent<NetworkView>().isMine)
		{
			GameObject.Find("Online Career Manager").GetComponent<OnlineCareer>().networkTrailerMine = gameObject;
		}
	}
	
	void Update (){
	}
}
