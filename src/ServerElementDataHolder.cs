/*
 * Holds one HostData for the object it is attached to.
 */
using UnityEngine;

public class ServerElementDataHolder : MonoBehaviour {
	
	
	public HostData data;
	
	
}
