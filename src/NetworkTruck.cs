/*
 * Sets up each networked truck copy by ownership when it starts. A copy owned by another player
 * becomes a kinematic shell: physics, input, sound, interior, cameras and the trailer connection
 * point are removed, leaving only the replicated exterior. The owner's copy takes over the scene
 * camera and hands its cameras to OnlineCareer and NetworkManager. It also copies the on-screen
 * button textures from NetworkManager into MobileCarController.
 */
using UnityEngine;

public class NetworkTruck : MonoBehaviour
{
	public Wheel[]		wheels;
	public Collider[]	colliders;
	
	public GameObject exteriorModel;
	public GameObject interiorHolder;
	public GameObject[] cameras;
	public GameObject cameraGameObject;
	public GameObject dashBoard;
	public GameObject[] fuelTanks;
	public GameObject trailerConnectionPoint;
	
	public UILabel playerNameLabel;

	void Start (){
		if (!GetComponent<NetworkView>().isMine) {
			GetComponent<Rigidbody>().isKinematic = true;
			for (int i = 0; i < wheels.Length; i++)
				Destroy(wheels[i]);
			for (int i = 0; i < colliders.Length; i++)
				colliders[i].enabled = false;
			
			Destroy(GetComponent<CarDynamics>());
			Destroy(GetComponent<AxisCarController>());
			Destroy(GetComponent<MobileCarController>());
			Destroy(GetComponent<MouseCarController>());
			Destroy(GetComponent<Drivetrain>());
			Destroy(GetComponent<SoundController>());
			Destroy(GetComponent<Setup>());
			Destroy(GetComponent<Axles>());
			Destroy(GetComponent<AerodynamicResistance>());
			
			Destroy(dashBoard);
			// fuelTanks needs at least one entry; a second is removed only if present.
			Destroy(fuelTanks[0]);
			
			if (fuelTanks.Length > 1)
			{
				Destroy(fuelTanks[1]);
			}
			
    		// Without a connection point, a remote truck cannot set off OnlineDestination's
    		// trigger.
    		Destroy(trailerConnectionPoint);
    		Destroy(cameras[0]);
    		Destroy(cameraGameObject);
			Destroy(interiorHolder);
			Destroy(GetComponent<ColliderBreakMP>());
			exteriorModel.layer = 0;
		}
		else if (GetComponent<NetworkView>().isMine)
		{    
			FindObjectOfType<GameManager>().mainCamera.SetActive(false);
			// cameras needs at least four entries, because indexes 1 and 2 go to the rear views
			// and SetCamerasForUI also uses index 3. Unparenting cameras[0] moves it to the scene
			// root.
			cameras[0].transform.parent = null;
			FindObjectOfType<GameManager>().truckCamera = cameras[0];
			GameObject.Find("Online Career Manager").GetComponent<OnlineCareer>().truck = gameObject;
			GameObject.Find("Online Career Manager").GetComponent<OnlineCareer>().SetCamerasForUI(cameras);
			NetworkManager networkManager = GameObject.Find("NetworkManager").GetComponent<NetworkManager>();
    		networkManager.setRearCameras(cameras[1], cameras[2]);
    		MobileCarController mobileController = GetComponent<MobileCarController>();
    		mobileController.throttleButton.texture = networkManager.throttleButton;
			mobileController.brakeButton.texture = networkManager.brakeButton;
			mobileController.leftButton.texture = networkManager.leftButton;
			mobileController.rightButton.texture = networkManager.rightButton;
		}
	}
	
	void OnNetworkInstantiate (NetworkMessageInfo info){
	}
	
	/// <summary>
	/// Reached through the AllBuffered RPC sent by NetworkManager.SpawnPlayer.
	/// </summary>
	[RPC] void setPlayerName (string name){
		playerNameLabel.text = name;	
	}
	
	[RPC] void setTruckMaterial(int material){
	}
	
	
	void Update (){
	}
}
