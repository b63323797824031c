/*
 * Runs the legacy Unity networking session for online play: it hosts or joins a game on port
 * 25002, lists hosts from the master server under masterServerGameType, and spawns the chosen
 * truck once a connection is up. The host path (CreateServer, then OnServerInitialized) and the
 * client path (ConnectToServer or a server-list button, then OnConnectedToServer) both end in
 * SpawnPlayer, which swaps the connection GUI for the play GUI. NetworkTruck later calls
 * setRearCameras and reads the four GUITexture fields for the local truck. Leaving through
 * mainMenu, restartLevel or quitting unregisters the host and disconnects.
 */
using UnityEngine;

public class NetworkManager : MonoBehaviour {
	
	public GameObject playerPrefab;
	public GameObject playerPrefab2;
	public GameObject playerPrefab3;
	public GameObject trailer;
	public UIInput ipAddress;
	public UILabel statusLabel;
	public UIInput playerName;
	public UILabel myIpAddress;
	public Vector3 spawnPosition = new Vector3(0, 1, 0);
	public GameObject connectionGUI;
	public GameObject connectingWindow;
	public GameObject connectionFailedWindow;
	public GameObject disconnectedWindow;
	public GameObject serverListWindow;
	public GameObject playGUI;
	public GameObject grid;
	public GameObject serverElement;
	public string masterServerGameType = "TPTruckerzTrainingCenter";
	public GameObject currentDestinationLabel;
	public GameObject moneyLabel;
	public GameObject fuelCapacitySlider;
	public GameObject interiorCamControls;
	public GUITexture throttleButton;
	public GUITexture brakeButton;
	public GUITexture leftButton;
	public GUITexture rightButton;
	
	public OnlineControllerManager onlineControllerManager;
	
	void Start (){
		statusLabel.color = Color.red;
		statusLabel.text = "Offline";
		myIpAddress.text = "Your IP is: " + Network.player.ipAddress;
	}
	
	void Update (){
	}
	
	public void CreateServer (){	
		// Allows 20 client connections, and turns on NAT punchthrough only when the machine has no
		// public address. The port must match the one ConnectToServer uses.
		Network.InitializeServer(20, 25002, !Network.HavePublicAddress());
		// The listed name is the player name plus " game", and server-list entries then add "
		// server" after it.
		MasterServer.RegisterHost(masterServerGameType, playerName.value + " game");
	}	
	
	public void ConnectToServer (){
		toggleConnectingWindow();
		Network.Connect(ipAddress.value, 25002);
	}
	
	/// <summary>
	/// Runs on both host and client once connected; flips the play GUI and closes the connecting
	/// window, which a host never opened.
	/// </summary>
	public void SpawnPlayer (){
		togglePlayGUI();
		connectingWindow.SetActive(false);
		currentDestinationLabel.SetActive(true);
		moneyLabel.SetActive(true);
		fuelCapacitySlider.SetActive(true);
		
		// Only the values 0, 1 and 2 spawn a truck. With any other value the GUI still switches,
		// but no vehicle appears.
		if(PreviewLabs.PlayerPrefs.GetInt("selectedtruck") == 0)
		{
			GameObject vehicle = (GameObject)Network.Instantiate(playerPrefab, spawnPosition, Quaternion.identity, 0);
			// AllBuffered keeps the name call in the buffer, so players who join later also see
			// it. OnPlayerDisconnected clears these buffers.
			vehicle.GetComponent<NetworkView>().RPC("setPlayerName", RPCMode.AllBuffered, playerName.value);
		}
		
		if(PreviewLabs.PlayerPrefs.GetInt("selectedtruck") == 1)
		{
			GameObject vehicle = (GameObject)Network.Instantiate(playerPrefab2, spawnPosition, Quaternion.identity, 0);
      		vehicle.GetComponent<NetworkView>().RPC("setPlayerName", RPCMode.AllBuffered, playerName.value);
		}
		
		if(PreviewLabs.PlayerPrefs.GetInt("selectedtruck") == 2)
		{
    		GameObject vehicle = (GameObject)Network.Instantiate(playerPrefab3, spawnPosition, Quaternion.identity, 0);
      		vehicle.GetComponent<NetworkView>().RPC("setPlayerName", RPCMode.AllBuffered, playerName.value);
		}
	}
	
	public void SpawnTrailer (){
		// Spawns at a fixed point in the scene, not at spawnPosition.
		Network.Instantiate(trailer, new Vector3(0, 0.43f, -4.13f), Quaternion.identity, 0);
	}
	
	void OnServerInitialized (){
		connectionGUI.SetActive(false);
		SpawnPlayer();
		statusLabel.color = Color.green;
		statusLabel.text = "Online";
	}
	
	void OnConnectedToServer (){
		connectionGUI.SetActive(false);
		SpawnPlayer();
		statusLabel.color = Color.green;
		statusLabel.text = "Online";
	}
	
	void OnPlayerDisconnected (NetworkPlayer player){
		// Runs on the server. It removes the leaver's buffered RPCs first, so later joiners do not
		// replay calls such as setPlayerName on objects that DestroyPlayerObjects then removes.
		Network.RemoveRPCs (player);
		Network.DestroyPlayerObjects (player);
	}
	
	/// <summary>
	/// Closes the connecting window opened by ConnectToServer or connectTo and shows the error text
	/// in the status label.
	/// </summary>
	void OnFailedToConnect (NetworkConnectionError error){
		Debug.Log(error.ToString());
		toggleConnectingWindow();
		toggleConnectionFailedWindow();
		statusLabel.color = Color.red;
		statusLabel.text = error.ToString();
	}
	
	void OnDisconnectedFromServer (NetworkDisconnection info){
		// The host gets no window. A client toggles the disconnected window whether the link was
		// lost or closed normally.
		if (Network.isServer) {
		}
		else{
			if (info == NetworkDisconnection.LostConnection){
				Debug.Log("Lost connection to the server");
				toggleDisconnectedWindow();
			}
			else{
				Debug.Log("Successfully disconnected from the server");
				toggleDisconnectedWindow();
			}
		}
	}
	
	void OnApplicationQuit() {
		if (Network.isServer) {
			MasterServer.UnregisterHost();
			// 200 is the time in milliseconds allowed for telling the other side before the
			// connection closes.
			Network.Disconnect(200);
		}			
		if (Network.isClient) {
			MasterServer.UnregisterHost();
			Network.Disconnect(200);				
		}
	}
	
		public void setRearCameras (GameObject rearLeftCamera, GameObject rearRightCamera)
	{
    	onlineControllerManager.rearLeftCamera = rearLeftCamera;
		onlineControllerManager.rearRightCamera = rearRightCamera;
		// OnlineControllerManager's Start reads both camera fields. They are therefore assigned
		// before the object is activated, so that, if it starts inactive, Start sees them.
		onlineControllerManager.gameObject.SetActive(true);

	}
	
	public void mainMenu ()
	{
		MasterServer.UnregisterHost();
		Network.Disconnect(200);
		Application.LoadLevel("MainMenu");
	}
	
	public void restartLevel ()
	{
		MasterServer.UnregisterHost();
		Network.Disconnect(200);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void Awake (){
		// Requesting early gives the master server time to answer before the list is first polled.
		MasterServer.RequestHostList(masterServerGameType);
	}
	
	public void toggleServerListWindow (){
		serverListWindow.SetActive(true);
		if (!serverListWindow.activeSelf){
		HostData[] data = MasterServer.PollHostList();
		
			foreach(HostData e in data)
			{
				GameObject tempButtonContainer = NGUITools.AddChild(grid, serverElement);
				tempButtonContainer.GetComponentsInChildren<UILabel>()[0].text = e.gameName + " server";
				tempButtonContainer.GetComponentsInChildren<UILabel>()[1].text = e.connectedPlayers + "/" + e.playerLimit;
				tempButtonContainer.GetComponent<ServerElementDataHolder>().data = e;
				// The click handler is bound by method name, so renaming connectTo breaks every
				// list entry without a compile error.
				tempButtonContainer.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "connectTo"));
				grid.GetComponent<UIGrid>().Reposition();
			}
		}
		refreshServerList();	
	}
	
	public void closeServerList (){
		serverListWindow.SetActive(false);
	}
	
	public void refreshServerList(){
			MasterServer.RequestHostList(masterServerGameType);
			
			// Clears old entries before rebuilding. The loop ends only if each destroy removes
			// child 0 from the grid at once; otherwise childCount would never fall.
			while (grid.transform.childCount > 0)
			{
				NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
			}
		
		if (serverListWindow.activeSelf){
		// PollHostList returns the last list received. The request issued above only updates the
		// list for a later refresh.
		HostData[] data = MasterServer.PollHostList();
		
			foreach(HostData e in data)
			{
				GameObject tempButtonContainer = NGUITools.AddChild(grid, serverElement);
				tempButtonContainer.GetComponentsInChildren<UILabel>()[0].text = e.gameName + " server";
				tempButtonContainer.GetComponentsInChildren<UILabel>()[1].text = e.connectedPlayers + "/" + e.playerLimit;
				tempButtonContainer.GetComponent<ServerElementDataHolder>().data = e;
				tempButtonContainer.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "connectTo"));
				grid.GetComponent<UIGrid>().Reposition();
			}
		}
	}
	
	public void connectTo (){
		toggleConnectingWindow();
		// UIButton.current is the list entry being clicked. Its holder carries the HostData stored
		// when the list was built.
		Network.Connect (UIButton.current.GetComponent<ServerElementDataHolder>().data);
	}
	
	public void togglePlayGUI (){
		playGUI.SetActive (!playGUI.activeSelf);
	}
	
	public void toggleConnectingWindow (){
		connectingWindow.SetActive(!connectingWindow.activeSelf);	
	}
	
	public void toggleDisconnectedWindow (){
		disconnectedWindow.SetActive(!disconnectedWindow.activeSelf);		
	}
	
	public void toggleConnectionFailedWindow (){
		connectionFailedWindow.SetActive(!connectionFailedWindow.activeSelf);		
	}
}
