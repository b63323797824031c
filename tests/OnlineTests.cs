/*
 * Covers online play: the online menu's ad reward and windows, hosting and joining games through
 * the lobby, how trucks and trailers are set up when owned or remote, pose syncing, the online
 * career's jobs and refuelling, and the vehicle shop with its slideshow. The helpers build a truck
 * prefab, a trailer prefab and a whole online scene from named parts, so that the components can
 * find and strip or wire them.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>The online menu, the lobby, networked vehicles, the online
/// career and the online vehicle choice.</summary>
public class OnlineTests {
	/// <summary>
	/// Builds the networked truck prefab with every component the owner drives with, which a remote
	/// copy must remove. Cameras are listed in the order Exterior, Rear Left, Rear Right, Interior,
	/// and the tests index them in that order.
	/// </summary>
	static NetworkTruck TruckPrefab() {
		NetworkTruck truck = new GameObject("MP US Truck").AddComponent<NetworkTruck>();
		GameObject root = truck.gameObject;
		root.AddComponent<Rigidbody>();
		root.AddComponent<NetworkView>();
		root.AddComponent<CarDynamics>();
		root.AddComponent<AxisCarController>();
		root.AddComponent<MobileCarController>();
		root.AddComponent<MouseCarController>();
		root.AddComponent<Drivetrain>();
		root.AddComponent<SoundController>();
		root.AddComponent<Setup>();
		root.AddComponent<Axles>();
		root.AddComponent<AerodynamicResistance>();
		root.AddComponent<ColliderBreakMP>();
		truck.wheels = new[] { Scene.Part<Wheel>("Wheel FL", truck), Scene.Part<Wheel>("Wheel FR", truck) };
		truck.colliders = new[] { Scene.Part<Collider>("Body", truck) };
		truck.exteriorModel = Scene.Part<Transform>("Exterior", truck).gameObject;
		// The exterior model starts on a non-zero layer so that a remote copy can be seen
		// resetting it to 0.
		truck.exteriorModel.layer = 8;
		truck.interiorHolder = Scene.Part<Transform>("Interior", truck).gameObject;
		truck.cameras = new[] { "Exterior", "Rear Left", "Rear Right", "Interior" }.Select(n => Scene.Part<Camera>(n + " Camera", truck).gameObject).ToArray();
		truck.cameraGameObject = Scene.Part<Transform>("Camera Holder", truck).gameObject;
		truck.dashBoard = Scene.Part<Transform>("Dashboard", truck).gameObject;
		truck.fuelTanks = new[] { Scene.Part<FuelTank>("Fuel Tank", truck).gameObject };
		truck.trailerConnectionPoint = Scene.Part<Collider>("Hitch", truck).gameObject;
		truck.playerNameLabel = Scene.Part<UILabel>("Name", truck);
		Engine.Prefab(root);
		return truck;
	}

	/// <summary>
	/// Builds a trailer prefab with six wheels and one body collider. A remote copy must lose the
	/// wheels and the collider.
	/// </summary>
	static GameObject TrailerPrefab() {
		NetworkTrailer trailer = new GameObject("MP Trailer").AddComponent<NetworkTrailer>();
		trailer.gameObject.AddComponent<Rigidbody>();
		trailer.gameObject.AddComponent<NetworkView>();
		trailer.gameObject.AddComponent<CarDynamics>();
		trailer.gameObject.AddComponent<Axles>();
		trailer.wheels = Enumerable.Range(0, 6).Select(i => Scene.Part<Wheel>("Wheel " + i, trailer)).ToArray();
		trailer.colliders = new[] { Scene.Part<Collider>("Body", trailer) };
		return Engine.Prefab(trailer.gameObject);
	}

	/// <summary>
	/// Builds the online scene. The career has a GUI, one inactive destination, the trailer prefab,
	/// and a trailer spawn point at (5, 0, 5). The network manager has its online controls hidden
	/// until an owned truck appears, the truck as player prefab 2, and a server-row prefab with
	/// "Name" and "Players" labels in that order. The step runs every Start.
	/// </summary>
	static NetworkManager OnlineScene() {
		new GameObject("Game Manager").AddComponent<GameManager>().mainCamera = new GameObject("Main Camera");
		OnlineCareer career = Host.Build<OnlineCareer>("Online Career Manager");
		career.playGUI = Host.Build<OnlineGameGUI>("Play GUI");
		career.destinations = new[] { Scene.Part<OnlineDestination>("Harbour", career).gameObject };
		career.destinations[0].SetActive(false);
		career.trailer = TrailerPrefab();
		career.trailers = new[] { new GameObject("Container") };
		career.trailerSpawnPoint.position = new Vector3(5, 0, 5);
		NetworkManager network = Host.Build<NetworkManager>("NetworkManager");
		network.onlineControllerManager = Host.Build<OnlineControllerManager>("Online Controls");
		network.onlineControllerManager.gameObject.SetActive(false);
		network.playerPrefab2 = TruckPrefab().gameObject;
		network.grid.AddComponent<UIGrid>();
		GameObject row = new GameObject("Server Row");
		row.AddComponent<UIButton>();
		row.AddComponent<ServerElementDataHolder>();
		Scene.Part<UILabel>("Name", row.transform);
		Scene.Part<UILabel>("Players", row.transform);
		network.serverElement = Engine.Prefab(row);
		Engine.Step(0.02f);
		return network;
	}

	[Fact]
	public void OnlineMenuRewardsACompletedAdAndOpensItsWindows() {
		string data = Host.Fresh();
		OnlineMainMenuGUI menu = Host.Build<OnlineMainMenuGUI>("Online Menu");
		menu.UIRoot.SetActive(false);
		menu.rewardWindow.SetActive(false);
		menu.helpWindow.SetActive(false);
		Engine.Step(0.02f);
		// The first start writes the default steering sensitivity of 1. It also shows the UI root
		// and hides both loading screens.
		Assert.Equal(1, PlayerPrefs.GetInt("steerSens"));
		Assert.True(menu.UIRoot.activeSelf);
		Assert.False(menu.loadingScreenSD.enabled || menu.loadingScreenHD.enabled);
		menu.playIncentivizedAd();
		// A completed ad adds 500: from 0 to 500 here, and from 1200 to 1700 below.
		Assert.Equal(500, PlayerPrefs.GetInt("careerMoney"));
		Assert.True(menu.rewardWindow.activeSelf);
		menu.hideRewardWindow();
		Assert.False(menu.rewardWindow.activeSelf);
		PlayerPrefs.SetInt("careerMoney", 1200);
		menu.playIncentivizedAd();
		Assert.Equal(1700, PlayerPrefs.GetInt("careerMoney"));
		menu.openHelpWindow();
		Assert.True(menu.helpWindow.activeSelf);
		menu.closeHelpWindow();
		Assert.False(menu.helpWindow.activeSelf);
		menu.optionsPressed(null);
		// The online menu's options use the same steering cycle as the main menu, Fastest then
		// Slowest.
		Host.Press("Steering: Fastest");
		Assert.Contains("Steering: Slowest", Host.Texts());
		menu.drivePressed(null);
		Assert.Equal("OnlineLevelSelect", Application.loadedLevelName);
		// The restart shows that the ad money was saved without an explicit flush.
		Host.Fresh(data);
		Assert.Equal(1700, PlayerPrefs.GetInt("careerMoney"));
	}

	[Fact]
	public void LobbyHostsListsJoinsAndLeaves() {
		Host.Fresh();
		// Truck 1 selects player prefab 2, the only prefab set up here, so the hosted game spawns
		// an "MP US Truck(Clone)".
		PlayerPrefs.SetInt("selectedtruck", 1);
		NetworkManager network = OnlineScene();
		network.connectingWindow.SetActive(false);
		Assert.Equal("Offline", network.statusLabel.text);
		Assert.Equal(Color.red, network.statusLabel.color);
		Assert.Equal("Your IP is: " + Network.player.ipAddress, network.myIpAddress.text);
		network.playerName.value = "Ana";
		// Hosting closes the connection windows, turns the status from red "Offline" to green
		// "Online", and puts the entered name on the spawned truck's label.
		network.CreateServer();
		Assert.True(Network.isServer);
		Assert.False(network.connectionGUI.activeSelf || network.connectingWindow.activeSelf);
		Assert.Equal("Online", network.statusLabel.text);
		Assert.Equal(Color.green, network.statusLabel.color);
		Assert.Equal("Ana", GameObject.Find("MP US Truck(Clone)").GetComponent<NetworkTruck>().playerNameLabel.text);

		network.serverListWindow.SetActive(true);
		network.refreshServerList();
		// Refreshing twice still leaves one row, so the list is cleared before it is refilled. The
		// row reads "<name> game server" and "1/20".
		network.refreshServerList();
		Assert.Equal(1, network.grid.transform.childCount);
		UILabel[] labels = network.grid.transform.GetChild(0).GetComponentsInChildren<UILabel>();
		Assert.Equal("Ana game server", labels[0].text);
		Assert.Equal("1/20", labels[1].text);
		Host.Click(network.grid.transform.GetChild(0));
		Assert.True(Network.isClient);
		Assert.False(network.connectingWindow.activeSelf);

		// Leaving unregisters the game from the master server, drops the connection and loads
		// MainMenu.
		network.mainMenu();
		MasterServer.RequestHostList(network.masterServerGameType);
		Assert.Empty(MasterServer.PollHostList());
		Assert.False(Network.isServer || Network.isClient);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void JoiningWhereNobodyListensShowsTheFailure() {
		Host.Fresh();
		NetworkManager network = OnlineScene();
		network.connectingWindow.SetActive(false);
		network.connectionFailedWindow.SetActive(false);
		network.ipAddress.value = "127.0.0.1";
		// Nothing listens on loopback, so the connecting window closes, the failure window opens,
		// and the status shows the failure.
		network.ConnectToServer();
		Assert.False(network.connectingWindow.activeSelf);
		Assert.True(network.connectionFailedWindow.activeSelf);
		Assert.Equal("ConnectionFailed", network.statusLabel.text);
		Assert.False(Network.isClient);
		network.connectionFailedWindow.SetActive(false);
		// A listed host with no server behind it fails the same way when its row is clicked.
		MasterServer.RegisterHost(network.masterServerGameType, "Gone game");
		network.serverListWindow.SetActive(true);
		network.refreshServerList();
		Host.Click(network.grid.transform.GetChild(0));
		Assert.False(network.connectingWindow.activeSelf);
		Assert.True(network.connectionFailedWindow.activeSelf);
	}

	[Fact]
	public void OwnTruckWiresTheSceneAndARemoteCopyIsStripped() {
		Host.Fresh();
		NetworkManager network = OnlineScene();
		GameObject prefab = network.playerPrefab2;
		// Network.Instantiate gives the owned copy, while a plain Instantiate whose view is marked
		// not mine stands for another player's truck.
		NetworkTruck own = ((GameObject)Network.Instantiate(prefab, Vector3.zero, Quaternion.identity, 0)).GetComponent<NetworkTruck>();
		NetworkTruck remote = Object.Instantiate(prefab).GetComponent<NetworkTruck>();
		remote.GetComponent<NetworkView>().isMine = false;
		Engine.Step(0.02f);

		GameManager game = Object.FindObjectOfType<GameManager>();
		OnlineCareer career = GameObject.Find("Online Career Manager").GetComponent<OnlineCareer>();
		// The owned truck takes over the scene. The main camera goes off, its exterior camera is
		// detached to become the truck camera, it becomes the career truck, its interior and
		// rear-left cameras go to the GUI and the controls, and the controls turn on with its
		// throttle button.
		Assert.False(game.mainCamera.activeSelf);
		Assert.Same(own.cameras[0], game.truckCamera);
		Assert.Null(own.cameras[0].transform.parent);
		Assert.Same(own.gameObject, career.truck);
		Assert.Same(own.cameras[3].GetComponent<Camera>(), career.playGUI.interiorCamera);
		Assert.Same(own.cameras[1], network.onlineControllerManager.rearLeftCamera);
		Assert.True(network.onlineControllerManager.gameObject.activeSelf);
		Assert.Same(network.throttleButton, own.GetComponent<MobileCarController>().throttleButton.texture);
		Assert.False(own.GetComponent<Rigidbody>().isKinematic);

		// The remote copy only mirrors the network. It is kinematic, its wheels and driving
		// components are destroyed, its collider is off, and its own cameras and parts are
		// removed.
		Assert.True(remote.GetComponent<Rigidbody>().isKinematic);
		Assert.True(remote.wheels.All(w => w == null));
		Assert.False(remote.colliders[0].enabled);
		Assert.Null(remote.GetComponent<CarDynamics>());
		Assert.Null(remote.GetComponent<MobileCarController>());
		Assert.Null(remote.GetComponent<ColliderBreakMP>());
		Assert.True(remote.dashBoard == null && remote.fuelTanks[0] == null && remote.cameras[0] == null && remote.interiorHolder == null && remote.trailerConnectionPoint == null);
		Assert.Equal(0, remote.exteriorModel.layer);
	}

	[Fact]
	public void RemoteTrailerIsKinematicWithoutItsWheels() {
		Host.Fresh();
		OnlineScene();
		// The career's trailer prefab is copied directly and marked not mine.
		NetworkTrailer remote = Object.Instantiate(GameObject.Find("Online Career Manager").GetComponent<OnlineCareer>().trailer).GetComponent<NetworkTrailer>();
		remote.GetComponent<NetworkView>().isMine = false;
		Engine.Step(0.02f);
		Assert.True(remote.GetComponent<Rigidbody>().isKinematic);
		Assert.True(remote.wheels.All(w => w == null));
		Assert.False(remote.colliders[0].enabled);
		Assert.Null(remote.GetComponent<Axles>());
	}

	/// <summary>
	/// Builds a Player whose network view is owned or not, with five physics materials and four
	/// wheels. The step runs Start, which sets it up for that role.
	/// </summary>
	static Player PlayerCopy(bool mine) {
		Player player = new GameObject("Truck").AddComponent<Player>();
		player.gameObject.AddComponent<NetworkView>().isMine = mine;
		player.gameObject.AddComponent<Rigidbody>();
		player.truckMain = player.gameObject;
		player.centerOfMass = Scene.Part<Transform>("Center Of Mass", player);
		player.physicsMaterials = new[] { "Track", "Grass", "Sand", "Offroad", "Oil" }.Select(n => new PhysicMaterial { name = n }).ToArray();
		player.wheelGO = Enumerable.Range(0, 4).Select(i => Scene.Part<Transform>("Wheel " + i, player).gameObject).ToArray();
		player.wheelModel = Enumerable.Range(0, 4).Select(i => new GameObject("Wheel Model " + i)).ToArray();
		player.wheels = new Wheel[4];
		Engine.Step(0.02f);
		return player;
	}

	[Fact]
	public void PlayerGivesARemoteCopyItsPhysicsParts() {
		Host.Fresh();
		Player remote = PlayerCopy(false);
		Axles axles = remote.GetComponent<Axles>();
		// The remote copy gets axles built from the wheel objects in order: 0 is front left, 3 is
		// rear right, and model 2 is rear left.
		Assert.Same(remote.wheelGO[0].GetComponent<Wheel>(), axles.frontAxle.leftWheel);
		Assert.Same(remote.wheelGO[3].GetComponent<Wheel>(), axles.rearAxle.rightWheel);
		Assert.Same(remote.wheelModel[2], axles.rearAxle.leftWheel.model);
		CarDynamics dynamics = remote.GetComponent<CarDynamics>();
		Assert.Same(remote.centerOfMass, dynamics.centerOfMass);
		// The physics materials map to surfaces by position, so index 1, "Grass", becomes the
		// grass surface.
		Assert.Equal(CarDynamics.SurfaceType.grass, dynamics.physicMaterials[1].surfaceType);
		Assert.Same(remote.physicsMaterials[4], dynamics.physicMaterials[4].physicMaterial);
		Assert.NotNull(remote.GetComponent<Drivetrain>());
		Assert.NotNull(remote.GetComponent<Setup>());
		Assert.NotNull(remote.GetComponent<AerodynamicResistance>());

		Player own = PlayerCopy(true);
		// An owned Player disables itself and adds no axles.
		Assert.False(own.enabled);
		Assert.Null(own.GetComponent<Axles>());
	}

	[Fact]
	public void SyncSendsThePoseAndARemoteCopyEasesTowardIt() {
		Host.Fresh();
		Sync owner = new GameObject("Truck").AddComponent<Sync>();
		owner.nw = owner.gameObject.AddComponent<NetworkView>();
		owner.transform.position = new Vector3(10, 2, 4);
		owner.transform.rotation = Quaternion.Euler(0, 90, 0);
		Sync copy = new GameObject("Truck Copy").AddComponent<Sync>();
		copy.nw = copy.gameObject.AddComponent<NetworkView>();
		copy.nw.isMine = false;
		// The copy's view is not mine, so it reads the pose from the stream instead of writing it.
		Engine.Step(0.1f);
		var stream = new BitStream();
		owner.nw.Serialize(stream);
		// Reading the owner's data applies the 90-degree turn at once, but the position changes
		// only over the following steps.
		copy.nw.Serialize(stream.Reader());
		Assert.Equal(90, copy.transform.eulerAngles.y, 3);
		Assert.Equal(Vector3.zero, copy.transform.position);
		Engine.Step(0.1f);
		// One 0.1 s step moves the copy from the origin halfway toward (10, 2, 4), to (5, 1, 2).
		// Three more steps bring it within 0.1 of the target.
		Assert.Equal(new Vector3(5, 1, 2), copy.transform.position);
		Host.Frames(3, 0.1f);
		Assert.True(Vector3.Distance(new Vector3(10, 2, 4), copy.transform.position) < 0.1f);
		Assert.Equal(new Vector3(10, 2, 4), owner.transform.position);
	}

	[Fact]
	public void OnlineCareerPaysADeliveryWithAVideoAdAndABrokenHitchEndsTheJob() {
		Host.Fresh();
		Host.Build<OnlineMainMenuGUI>("Online Menu");
		Engine.Step(0.02f);
		Application.LoadLevel("Online");
		OnlineScene();
		OnlineCareer career = GameObject.Find("Online Career Manager").GetComponent<OnlineCareer>();
		Assert.Equal("Money $0.00", career.moneyLabel.text);
		career.truck.AddComponent<CharacterJoint>();
		// Entering the career trigger with "Player Truck" opens the job offer for the one
		// destination. The offer's amount is read from its label.
		Host.Enter(career, "Player Truck");
		Assert.True(career.jobSelectionWindow.activeSelf);
		Assert.EndsWith("to the Harbour", career.jobDescriptionLabel.text);
		int offer = Scene.Money(career.moneyOfferLabel.text);
		// Accepting activates the destination and names it. The step then spawns the owned trailer
		// at the trailer spawn point (5, 0, 5).
		career.AcceptJob();
		Engine.Step(0.02f);
		Assert.True(career.destinations[0].activeSelf);
		Assert.Equal("Current destination: Harbour", career.currentDestinationLabel.text);
		GameObject trailer = career.networkTrailerMine;
		Assert.Equal("MP Trailer(Clone)", trailer.name);
		Assert.Equal(new Vector3(5, 0, 5), trailer.transform.position);

		// The trailer connection point reaching the destination pays the offer from a balance of
		// 0, shows the transferred amount, plays one video ad, removes the hitch joint and
		// destroys the trailer.
		Host.Enter(career.destinations[0].transform, "Trailer Connection Point");
		Assert.Equal(offer, PlayerPrefs.GetInt("careerMoney"));
		Assert.Equal(offer, Scene.Money(career.transferedMoneyLabel.text));
		Assert.EndsWith(" has been transfered to your bank account.", career.transferedMoneyLabel.text);
		Assert.Equal(1, HZVideoAd.shows);
		Assert.Null(career.truck.GetComponent<CharacterJoint>());
		Assert.True(trailer == null);

		Host.Enter(career, "Player Truck");
		career.AcceptJob();
		Engine.Step(0.02f);
		trailer = career.networkTrailerMine;
		ColliderBreakMP hitch = new GameObject("Truck").AddComponent<ColliderBreakMP>();
		// A broken hitch on any object with ColliderBreakMP ends the job: the destroyed-trailer
		// window opens, the mission ends, an interstitial ad shows, the trailer is destroyed, and
		// no money is paid.
		hitch.SendMessage("OnJointBreak", 1f);
		Assert.True(career.trailerDestroyedWindow.activeSelf);
		Assert.False(career.onMission);
		Assert.Equal(1, HZInterstitialAd.shows);
		Assert.True(trailer == null);
		Assert.Equal(offer, PlayerPrefs.GetInt("careerMoney"));
		Host.Enter(career, "Player Truck");
		career.AcceptJob();
		Engine.Step(0.02f);
		// Every break shows another interstitial, not only the first one.
		hitch.SendMessage("OnJointBreak", 1f);
		Assert.Equal(2, HZInterstitialAd.shows);
	}

	[Fact]
	public void OnlineGasStationRefillsTheCareerTruck() {
		Host.Fresh();
		OnlineScene();
		OnlineCareer career = GameObject.Find("Online Career Manager").GetComponent<OnlineCareer>();
		FuelTank tank = Scene.Part<FuelTank>("Fuel Tank", career.truck.transform);
		tank.tankCapacity = 400;
		OnlineGasStation station = Host.Build<OnlineGasStation>("Gas Station");
		PlayerPrefs.SetInt("careerMoney", 600);
		// Filling the 400-unit tank leaves 100 of the 600, so a full refill here costs 500. The
		// refill window then closes.
		station.RefillButtonPressed();
		Assert.Equal(400, tank.currentFuel);
		Assert.Equal("Money: $100.00", station.moneyLabel.text);
		Assert.False(station.refillWindow.activeSelf);
	}

	[Fact]
	public void VehicleChoiceBuysDrivesOrRefuses() {
		Host.Fresh();
		OnlineSlideshowController shop = Host.Build<OnlineSlideshowController>("Slideshow");
		shop.americanTruckPriceLabel2.AddComponent<UILabel>();
		shop.supercarPriceLabel2.AddComponent<UILabel>();
		shop.supercarPriceLabel.AddComponent<UILabel>();
		// With no money the small supercar's price label is left empty.
		shop.SmallLevelSupercarSelected();
		Assert.Equal("", shop.supercarPriceLabel.GetComponent<UILabel>().text);
		PlayerPrefs.SetInt("careerMoney", 300000);
		shop.HugeLevelPressed();
		Assert.Equal("Career money: $300,000.00", shop.moneyLabel2.text);
		Assert.True(shop.americanTruckPriceLabel2.activeSelf && shop.supercarPriceLabel2.activeSelf);
		// Buying the American truck takes the balance from 300,000 to 50,000, so it costs 250,000.
		// The supercar that follows cannot be afforded.
		shop.HugeLevelTruckAmericanSelected();
		Assert.Equal("PURCHASED!", shop.americanTruckPriceLabel2.GetComponent<UILabel>().text);
		Assert.Equal(50000, PlayerPrefs.GetInt("careerMoney"));
		shop.HugeLevelSupercarSelected();
		Assert.Equal("NOT ENOUGH MONEY!", shop.supercarPriceLabel2.GetComponent<UILabel>().text);
		// Selecting a truck that has already been bought does not charge again. It saves the
		// choice as truck 1 and loads the big map.
		shop.HugeLevelTruckAmericanSelected();
		Assert.Equal(1, PlayerPrefs.GetInt("selectedtruck"));
		Assert.Equal("OnlineCity", Application.loadedLevelName);

		// A new controller is built for each selection, because each selection loads a scene.
		shop = Host.Build<OnlineSlideshowController>("Slideshow");
		shop.SmallLevelTruckEuropeanSelected();
		Assert.Equal(0, PlayerPrefs.GetInt("selectedtruck"));
		Assert.Equal("Online", Application.loadedLevelName);
		Host.Build<OnlineSlideshowController>("Slideshow").TrainingChallengePressed();
		Assert.Equal("LevelSelect", Application.loadedLevelName);
	}

	[Fact]
	public void SlideshowHandsOverBetweenTwoPictures() {
		Host.Fresh();
		OnlineSlideshowController shop = Host.Build<OnlineSlideshowController>("Slideshow");
		// The ena picture starts in front at depth 2 and partly faded in. Its fade's onFinished
		// calls FinishedTweeing.
		UITexture first = shop.ena.AddComponent<UITexture>();
		TweenAlpha fade = shop.ena.AddComponent<TweenAlpha>();
		fade.onFinished.Add(new EventDelegate(shop, "FinishedTweeing"));
		first.depth = 2;
		first.alpha = 0.4f;
		UITexture second = shop.dve.AddComponent<UITexture>();
		TweenAlpha next = shop.dve.AddComponent<TweenAlpha>();
		next.enabled = false;
		// When the fade finishes, ena drops behind at depth 1 with full alpha. The dve picture
		// comes to the front at depth 2, and its fade is enabled and still under way.
		Host.Frames(1.5f);
		Assert.Equal(1, first.depth);
		Assert.Equal(1, first.alpha);
		Assert.Equal(2, second.depth);
		Assert.True(next.enabled);
		Assert.InRange(next.tweenFactor, 0, 0.99f);
	}
}
