/*
 * Runs a top-down level editor and a test drive in one scene. The camera steps over the map, new
 * prefabs appear at its x and z, and a camera raycast picks an object that follows each step until
 * PlaceObject drops it. Saving writes every active '(Clone)' object's position and rotation as
 * JSON to LEVEL_EDITOR.txt, and Start rebuilds that layout by name. Driving spawns the chosen
 * vehicle and a random trailer. Most handlers branch on UIButton.current.name, so button object
 * names must match these strings.
 */
using UnityEngine;
using System.IO;
using System.Globalization;

public class LevelEditor : MonoBehaviour {

	public GameObject mainCam;
	private Vector3 currentPos;
	public GameObject currentObject;
	/// <summary>
	/// The distance the camera and held object move per step. The speed methods change it by 0.5
	/// and the grid methods by 0.1, with no clamp. At 0 the moves do nothing, and below 0 they go
	/// the opposite way.
	/// </summary>
	public float gridSize = 1.0f;
	private Vector3 tempCurPos;
	/// <summary>
	/// Switched off and on again after panel changes, so the components under it rerun their
	/// disable and enable logic.
	/// </summary>
	public GameObject UIRootZaRefresh;

	public GameObject truckControls;
	public GameObject truck;
	public GameObject trailer;
	/// <summary>
	/// Trailer variants. One picked at random is shown each time a trailer is put out.
	/// </summary>
	public GameObject[] trailers;
	/// <summary>
	/// Holds the trailer pose captured in Start. The trailer returns to it after each delivery.
	/// </summary>
	public GameObject trailerStartPos;
	public GUITexture[] controls;
	public ControllerManager controllerManager;

	public GameObject smoothfollowCam;
	public CameraSmoothFollow sfc; 
	
	public GameObject spawnPoint;
	public GameObject[] trucks;
	public GameObject[] tabs;
	public GameObject[] roads;
	public GameObject[] destinations;
	public GameObject[] buildings;
	public GameObject[] staticObjects;
	/// <summary>
	/// Used by index: 0 toggles with the Pause Button, 1 carries the speed label, 2 is the vehicle
	/// selection that its close button hides, 3 is shown only while editing, 4 only while driving,
	/// and 5 opens from PlayPausePressed.
	/// </summary>
	public GameObject[] guiElements;
	private GameObject[] allObjects;
	private GameObject[] spawnedGameObjects;


	private StreamWriter fileWriter;
	private string randomLevelName;

	// Use this for initialization

	void Start () {
		
		// Only the first tab starts visible, which matches TabActivate's default ID of 0.
		for(int i = 0; i < tabs.Length; i++) {
			if(i == 0){
				tabs[i].SetActive(true);
			}
			else {
				tabs[i].SetActive(false);
			}
		}

		guiElements[1].GetComponent<UILabel>().text = "Movement speed: \n" + gridSize.ToString();

		// Captured before play can move the trailer, so every return restores this pose.
		trailerStartPos.transform.position = trailer.transform.position;
		trailerStartPos.transform.rotation = trailer.transform.rotation;

		// Rebuilds the last saved layout, if there is one, on every scene start.
		loadSavedLevel();


	}
	
	// Update is called once per frame
	void Update () {


	}

	public void TrailerDelivered() {
		// Removes the truck's CharacterJoint and makes the trailer kinematic. The trailer stays
		// kinematic after it returns.
		Destroy(truck.GetComponent<CharacterJoint>());
		trailer.GetComponent<Rigidbody>().isKinematic = true;
		trailer.SetActive(false);

		// All variants are hidden first, so only the one picked in ReturnTrailerToStartPos ends up
		// visible.
		for(int i = 0; i < trailers.Length; i++) {
			trailers[i].SetActive(false);
		}
		ReturnTrailerToStartPos();

	}

	private void ReturnTrailerToStartPos() {
		trailer.SetActive(true);
		trailer.transform.position = trailerStartPos.transform.position;
		trailer.transform.rotation = trailerStartPos.transform.rotation;

		// Random.Range with ints excludes the maximum, so the index runs from 0 to Length - 1.
		trailers[Random.Range(0, trailers.Length)].SetActive(true);
	}




	public void ButtonPressed() {
		// Each name is tested on its own with no else, so one press runs every branch whose name
		// matches.
		if(UIButton.current.name == "Pause Button") {
			guiElements[0].SetActive(!guiElements[0].activeSelf);
		}

		if(UIButton.current.name == "Close Vehicle Selection Button") {
			guiElements[2].SetActive(false);
		}


		if(UIButton.current.name == "Back To Editor Button") {
			backToEditor();
		}

		if(UIButton.current.name == "PlayUI Continue Button") {
			guiElements[5].SetActive(false);
		}

		if(UIButton.current.name == "PlayUI Cameras Button") {
			smoothfollowCam.SetActive(!smoothfollowCam.activeSelf);
			UIRootZaRefresh.SetActive(false);
			UIRootZaRefresh.SetActive(true);
		}

		if(UIButton.current.name == "Save Run Button") {
			saveAndRun();
		}

		if(UIButton.current.name == "Continue Button") {
			guiElements[0].SetActive(false);
		}

		if(UIButton.current.name == "Restart Button") {
			Application.LoadLevel(Application.loadedLevelName);
		}

		if(UIButton.current.name == "Main Menu Button") {
			Application.LoadLevel("MainMenu");
		}
	}

	private void backToEditor() {
		guiElements[3].SetActive(true);
		guiElements[5].SetActive(false);
		guiElements[4].SetActive(false);
		// Removes the spawned vehicle so the next VehiclePressed spawns a fresh one. The trailer,
		// every variant and the follow camera are hidden too.
		Destroy(truck);
		truck = null;
		trailer.SetActive(false);

		for(int i = 0; i < trailers.Length; i++) {
			trailers[i].SetActive(false);
		}
		smoothfollowCam.SetActive(false);
	}

	private void saveAndRun() {
		guiElements[0].SetActive(false);
		// Opens vehicle selection and saves the layout in the same call. Driving starts once
		// VehiclePressed gets a choice.
		guiElements[2].SetActive(true);


		findAllEditorObjects();

	}
	
	private void findAllEditorObjects() {
		// ***SAVE*************************************************************
		int j = 0;
		int k = 0;

		// FindObjectsOfType returns only active objects, so hidden clones are not saved.
		allObjects = FindObjectsOfType<GameObject> ();

		string path = Application.persistentDataPath + "/LEVEL_EDITOR.txt";
		// CreateText replaces any earlier save. The using block closes and flushes the file even
		// if a write throws.
		fileWriter = File.CreateText (path);

		using (fileWriter) {
			fileWriter.WriteLine("{ \"leveldata\":[");

			if(allObjects.Length != 0) {

				// The first pass counts clones into j, so the second pass can tell which entry is
				// last.
				for(int i = 0; i < allObjects.Length; ++i) {
					// Instantiate adds '(Clone)' to names, so this catches every runtime-spawned
					// object still active, including ones restored by loadSavedLevel.
					if(allObjects[i].name.Contains("(Clone)")) {				
						j++;
					}
				}
			}

			if(allObjects.Length != 0) {
				
				for(int i = 0; i < allObjects.Length; ++i) {
					if(allObjects[i].name.Contains("(Clone)")) {
						// Floats use the invariant culture, so a comma decimal separator never
						// reaches the file.
						fileWriter.WriteLine("{ \"name\": \"" + allObjects[i].name +"\", \"x\":" + allObjects[i].transform.position.x.ToString(CultureInfo.InvariantCulture) +", \"y\":" + allObjects[i].transform.position.y.ToString(CultureInfo.InvariantCulture) + ", \"z\":" + allObjects[i].transform.position.z.ToString(CultureInfo.InvariantCulture) + ", \"rotx\":" + allObjects[i].transform.eulerAngles.x.ToString(CultureInfo.InvariantCulture) + ", \"roty\":" + allObjects[i].transform.eulerAngles.y.ToString(CultureInfo.InvariantCulture) + ", \"rotz\":" + allObjects[i].transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture) + "}" );
						
						// A comma follows every entry but the last. With j = 3, k = 0 and k = 1
						// write one and k = 2 does not, so even zero entries give valid JSON.
						if (k != j - 1) {
							fileWriter.Write(",");
						}
						k++;
					}
				}
			}

			fileWriter.WriteLine ("]}");

		}
	}


	private void loadSavedLevel() {
		string path = Application.persistentDataPath + "/LEVEL_EDITOR.txt";
		
		// With no save file, the editor starts empty.
		if(!File.Exists(path)) {

			return;
		}
		
		StreamReader streamReader = new StreamReader(path);
		string allTheText = streamReader.ReadToEnd();
		streamReader.Close();


		// json[0] is the leveldata array, the only field the saver writes. Each element's x, y, z,
		// rotx, roty and rotz are read as floats.
		JSONObject json = new JSONObject(allTheText);


		
		for(int i = 0; i < json[0].list.Count; i++) {
			for(int j = 0; j < roads.Length; j++) {
				// This is a substring match: a saved 'Road(Clone)' restores the prefab 'Road'.
				// Every prefab in the four arrays whose name occurs in the saved name is spawned.
				if(json[0][i]["name"].str.Contains(roads[j].name)) {
					Instantiate(roads[j],  new Vector3(json[0][i]["x"].f, json[0][i]["y"].f, json[0][i]["z"].f),  Quaternion.Euler(json[0][i]["rotx"].f, json[0][i]["roty"].f, json[0][i]["rotz"].f));
				}
			}
			for(int j = 0; j < destinations.Length; j++) {
				if(json[0][i]["name"].str.Contains(destinations[j].name)) {
					Instantiate(destinations[j],  new Vector3(json[0][i]["x"].f, json[0][i]["y"].f, json[0][i]["z"].f),  Quaternion.Euler(json[0][i]["rotx"].f, json[0][i]["roty"].f, json[0][i]["rotz"].f));
				}
			}
			for(int j = 0; j < buildings.Length; j++) {
				if(json[0][i]["name"].str.Contains(buildings[j].name)) {
					Instantiate(buildings[j],  new Vector3(json[0][i]["x"].f, json[0][i]["y"].f, json[0][i]["z"].f),  Quaternion.Euler(json[0][i]["rotx"].f, json[0][i]["roty"].f, json[0][i]["rotz"].f));
				}
			}
			for(int j = 0; j < staticObjects.Length; j++) {
				if(json[0][i]["name"].str.Contains(staticObjects[j].name)) {
					Instantiate(staticObjects[j],  new Vector3(json[0][i]["x"].f, json[0][i]["y"].f, json[0][i]["z"].f),  Quaternion.Euler(json[0][i]["rotx"].f, json[0][i]["roty"].f, json[0][i]["rotz"].f));
				}
			}
		}
	}

	public void PlayPausePressed() {
		guiElements[5].SetActive(true);
	}
	

	public void VehiclePressed() {
		// Button names map to trucks[0], [1] and [2]. A name that matches none leaves truck
		// unchanged.
		if(UIButton.current.name == "Truck 1 Background") {
			truck = Instantiate(trucks[0], spawnPoint.transform.position, trucks[0].transform.rotation);
		}

		if(UIButton.current.name == "Truck 2 Background") {
			truck = Instantiate(trucks[1], spawnPoint.transform.position, trucks[1].transform.rotation);
		}

		if(UIButton.current.name == "Supercar Background") {
			truck = Instantiate(trucks[2], spawnPoint.transform.position, trucks[0].transform.rotation);
		}

		// Runs after spawning because it reads the new truck. It does nothing when truck is null.
		setControls();
		guiElements[2].SetActive(false);
		guiElements[3].SetActive(false);
		guiElements[4].SetActive(true);
		truckControls.SetActive(true);
		UIRootZaRefresh.SetActive(false);
		UIRootZaRefresh.SetActive(true);
		trailer.SetActive(true);
		trailers[Random.Range(0, trailers.Length)].SetActive(true);
		sfc.target = truck.transform;
	}

	private void setRearCams() {

	}
	
	private void setControls() {
		if(truck != null) {
			// Copies the four control textures in order: throttle, brake, left, right.
			truck.GetComponent<MobileCarController>().throttleButton.texture = controls[0];
			truck.GetComponent<MobileCarController>().brakeButton.texture = controls[1];
			truck.GetComponent<MobileCarController>().leftButton.texture = controls[2];
			truck.GetComponent<MobileCarController>().rightButton.texture = controls[3];
		}
	}
	// ***OBJECT PLACEMENT************************************************************************
	
	public void RotateObjectRight() {
		// Turns the held object 3 degrees about its local z axis per press. RotateObjectLeft turns
		// it the other way.
		if(currentObject != null) {
			currentObject.transform.Rotate(Vector3.back * 3);
		}
	}
	
	public void RotateObjectLeft() {
		if(currentObject != null) {
			currentObject.transform.Rotate(Vector3.forward * 3);
		}
	}

	public void DecreaseMovementSpeed() {
		// Changes the step by 0.5 and refreshes the label in guiElements[1] with the new value.
		gridSize -= 0.5f;
		guiElements[1].GetComponent<UILabel>().text = "Movement speed: \n" + gridSize.ToString();
	}

	public void IncreaseMovementSpeed() {
		gridSize += 0.5f;
		guiElements[1].GetComponent<UILabel>().text = "Movement speed: \n" + gridSize.ToString();
	}
	
	public void ZoomIn() {
		// Lowers the camera 10 world units along y. ZoomOut raises it by the same amount.
		currentPos = mainCam.transform.position;
		currentPos.y -= 10;
		mainCam.transform.position = currentPos;
	}
	
	public void ZoomOut() {
		currentPos = mainCam.transform.position;
		currentPos.y += 10;
		mainCam.transform.position = currentPos;
	}

	
	public void RotateCamera() {
		// Turns the camera 90 degrees about its own z axis, so four presses bring it back to its
		// starting rotation.
		mainCam.transform.Rotate(Vector3.forward, 90);
	}
	
	public void DeleteObject() {
		if(currentObject != null) {
			Destroy(currentObject);
			currentObject = null;
		}
	}
	
	public void SpawnObject() {
		// Each prefab whose name equals the pressed button's name is spawned at the camera's x and
		// z, keeping the prefab's own height and rotation.
		for(int i = 0; i < roads.Length; i++) {
			if(UIButton.current.name == roads[i].name) {
				Instantiate(roads[i], new Vector3(mainCam.transform.position.x, roads[i].transform.position.y, mainCam.transform.position.z), roads[i].transform.rotation);
			}
		}

		for(int i = 0; i < destinations.Length; i++) {
			if(UIButton.current.name == destinations[i].name) {
				Instantiate(destinations[i], new Vector3(mainCam.transform.position.x, destinations[i].transform.position.y, mainCam.transform.position.z), destinations[i].transform.rotation);
			}
		}

		for(int i = 0; i < buildings.Length; i++) {
			if(UIButton.current.name == buildings[i].name) {
				Instantiate(buildings[i], new Vector3(mainCam.transform.position.x, buildings[i].transform.position.y, mainCam.transform.position.z), buildings[i].transform.rotation);
			}
		}

		for(int i = 0; i < staticObjects.Length; i++) {
			if(UIButton.current.name == staticObjects[i].name) {
				Instantiate(staticObjects[i], new Vector3(mainCam.transform.position.x, staticObjects[i].transform.position.y, mainCam.transform.position.z), staticObjects[i].transform.rotation);
			}
		}

		// Grabs the new object only if nothing is held and its collider is the first one along the
		// camera ray.
		GrabObject();
	}

	public void TabActivate() {
		// An unknown button name falls through to ID 0, the roads tab.
		int ID = 0;
		if(UIButton.current.name == "Roads Button") {
			ID = 0;
		}

		if(UIButton.current.name == "Destinations Button") {
			ID = 1;
		}

		if(UIButton.current.name == "Other Button") {
			ID = 2;
		}


		for(int i = 0; i < tabs.Length; i++) {
			if(i == ID){
				tabs[i].SetActive(true);
			}
			else {
				tabs[i].SetActive(false);
			}
		}
	}
	
	public void PlaceObject() {
		// Releasing leaves the object where it is, so a later grab or spawn can pick a new one.
		currentObject = null;
	}
	
	public void GrabObject() {
		RaycastHit hit;
		// Grabs only when nothing is held. The ray starts at the camera and runs along its forward
		// axis with no distance limit.
		if(currentObject == null && Physics.Raycast(mainCam.transform.position, mainCam.transform.forward, out hit, Mathf.Infinity)) {
			// The 'Starting Position' collider can never be picked up.
			if(hit.collider.name != "Starting Position") {
				// Takes the collider's own object, which may be a child of a spawned prefab.
				currentObject = hit.collider.gameObject;
				MoveCurrentObject();
			}
		}
	}
	

	public void MoveUp() {
		currentPos = mainCam.transform.position;
		// Moves the camera one step along world z, then drags the held object. With a step of 1.5
		// and camera z at 10, both end at z 11.5.
		currentPos.z += gridSize;
		mainCam.transform.position = currentPos;
		
		MoveCurrentObject();
	}

	public void MoveDown() {
		currentPos = mainCam.transform.position;
		currentPos.z -= gridSize;
		mainCam.transform.position = currentPos;
		
		MoveCurrentObject();
	}

	public void MoveRight() {
		currentPos = mainCam.transform.position;
		currentPos.x += gridSize;
		mainCam.transform.position = currentPos;

		MoveCurrentObject();
	}

	public void MoveLeft() {
		currentPos = mainCam.transform.position;
		currentPos.x -= gridSize;
		mainCam.transform.position = currentPos;

		MoveCurrentObject();
	}
	
	/// <summary>
	/// Keeps the held object's height and copies the camera's x and z onto it.
	/// </summary>
	private void MoveCurrentObject() {
		if(currentObject != null) {
			tempCurPos = currentObject.transform.position;
			tempCurPos.x = mainCam.transform.position.x;
			tempCurPos.z = mainCam.transform.position.z;
			currentObject.transform.position = tempCurPos;
		}
	}
	
	public void IncreaseGridSize() {
		// Changes the step by 0.1 without refreshing the speed label, unlike the 0.5 methods.
		gridSize += 0.1f;
	}
	
	public void DecreaseGridSize() {
		gridSize -= 0.1f;
	}
}
