using UnityEngine;

/// <summary>
/// Holds the scene's overview camera and, once the own truck has spawned, that truck's camera.
/// </summary>
public class GameManager : MonoBehaviour {
	
	public GameObject mainCamera;
	public GameObject truckCamera;
}
