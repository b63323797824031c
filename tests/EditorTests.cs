/*
 * Tests the level editor and the challenge maker. Both read and write text files in the directory
 * returned by Host.Fresh, and passing that directory back to Host.Fresh starts over on the same
 * saves. The Editor and Maker helpers fill in the inspector references the components need and
 * then step once so Start runs. Each GenerateLevelText, save or upload call runs under the de-DE
 * culture, which checks that the written numbers still use a decimal point. The upload test points
 * the default HTTP proxy at a loopback port to see the outgoing request without leaving the
 * machine.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The level editor and the challenge maker.</summary>
public class EditorTests {
	/// <summary>
	/// Registers a prefab with a collider, scaled on x and z by size and left at 1 on y, so spawned
	/// copies can be found as "Name(Clone)".
	/// </summary>
	static GameObject Prefab(string name, float size = 1) {
		GameObject prefab = new GameObject(name);
		prefab.AddComponent<Collider>();
		prefab.transform.localScale = new Vector3(size, 1, size);
		return Engine.Prefab(prefab);
	}

	/// <summary>
	/// Builds a button with the given name and clicks it. Handlers such as SpawnObject,
	/// TabActivate, VehiclePressed and ButtonPressed act on the button's name: "Road" spawns the
	/// road prefab and "Building" spawns the building.
	/// </summary>
	static void Press(string buttonName, MonoBehaviour target, string method) {
		UIButton button = new GameObject(buttonName).AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(target, method));
		Host.Click(button);
	}

	static string[] SceneNames() { return UnityEngine.Object.FindObjectsOfType<GameObject>().Select(go => go.name).ToArray(); }

	/// <summary>
	/// Builds an editor with an overhead camera at height 50 looking straight down. The default
	/// current object and truck are destroyed so that only pieces the test creates are in the
	/// scene. guiElements[1] holds the movement-speed label. The trailer's start at (-20, 1, 0) and
	/// the spawn point at (0, 1, -30) are the positions the test-drive test expects, and
	/// controls[0] becomes the truck's throttle texture.
	/// </summary>
	static LevelEditor Editor() {
		LevelEditor editor = Host.Build<LevelEditor>("Level Editor");
		UnityEngine.Object.Destroy(editor.currentObject);
		UnityEngine.Object.Destroy(editor.truck);
		editor.sfc = editor.smoothfollowCam.AddComponent<CameraSmoothFollow>();
		editor.mainCam.transform.position = new Vector3(0, 50, 0);
		editor.mainCam.transform.rotation = Quaternion.Euler(90, 0, 0);
		editor.guiElements = Enumerable.Range(0, 6).Select(i => new GameObject("GUI " + i)).ToArray();
		editor.guiElements[1].AddComponent<UILabel>();
		editor.tabs = new[] { new GameObject("Roads"), new GameObject("Destinations"), new GameObject("Other") };
		editor.roads = new[] { Prefab("Road", 10) };
		editor.buildings = new[] { Prefab("Building", 4) };
		editor.destinations = new GameObject[0];
		editor.staticObjects = new GameObject[0];
		editor.trailer.AddComponent<Rigidbody>();
		editor.trailer.transform.position = new Vector3(-20, 1, 0);
		editor.trailers = new[] { new GameObject("Container"), new GameObject("Tanker") };
		GameObject truck = Prefab("Truck 1");
		truck.AddComponent<MobileCarController>();
		editor.trucks = new[] { truck };
		editor.spawnPoint.transform.position = new Vector3(0, 1, -30);
		editor.controls = Enumerable.Range(0, 4).Select(i => new GameObject("Control " + i).AddComponent<GUITexture>()).ToArray();
		// This step runs Start, which loads LEVEL_EDITOR.txt if the file exists.
		Engine.Step(0.02f);
		return editor;
	}

	[Fact]
	public void EditorReloadsItsSaveAndPlacesMovesTurnsAndDeletesPieces() {
		string data = Host.Fresh();
		// Seeds a save with one road rotated 90 degrees about y and one building, written in the
		// JSON layout the editor reads.
		File.WriteAllText(Path.Combine(data, "LEVEL_EDITOR.txt"), "{ \"leveldata\":[\n{ \"name\": \"Road(Clone)\", \"x\":30, \"y\":0, \"z\":30, \"rotx\":0, \"roty\":90, \"rotz\":0}\n,{ \"name\": \"Building(Clone)\", \"x\":-30, \"y\":0, \"z\":10, \"rotx\":0, \"roty\":0, \"rotz\":0}\n]}");
		LevelEditor editor = Editor();
		GameObject road = GameObject.Find("Road(Clone)");
		Assert.Equal(new Vector3(30, 0, 30), road.transform.position);
		Assert.Equal(90, road.transform.eulerAngles.y, 3);
		Assert.Equal(new Vector3(-30, 0, 10), GameObject.Find("Building(Clone)").transform.position);
		Assert.Equal("Movement speed: \n1", editor.guiElements[1].GetComponent<UILabel>().text);
		// Raises the speed from 1 to 1.5. Each later Move call shifts the piece and the camera by
		// that amount.
		editor.IncreaseMovementSpeed();
		Assert.Equal("Movement speed: \n1.5", editor.guiElements[1].GetComponent<UILabel>().text);

		Press("Road", editor, "SpawnObject");
		GameObject placed = editor.currentObject;
		Assert.NotSame(road, placed);
		Assert.Equal("Road(Clone)", placed.name);
		// At speed 1.5, one move right and one move up put the new road at (1.5, 0, 1.5), and the
		// camera follows at height 50.
		editor.MoveRight();
		editor.MoveUp();
		Assert.Equal(new Vector3(1.5f, 0, 1.5f), placed.transform.position);
		Assert.Equal(new Vector3(1.5f, 50, 1.5f), editor.mainCam.transform.position);
		// One right rotation turns the piece by -3 degrees about z, which reads back as 357.
		editor.RotateObjectRight();
		Assert.Equal(357, placed.transform.eulerAngles.z, 3);
		// ZoomIn lowers the camera from 50 to 40, and ZoomOut restores it before the piece is
		// placed.
		editor.ZoomIn();
		Assert.Equal(40, editor.mainCam.transform.position.y);
		editor.ZoomOut();
		// After PlaceObject the piece is no longer moved, so MoveLeft leaves its x at 1.5.
		editor.PlaceObject();
		editor.MoveLeft();
		Assert.Equal(1.5f, placed.transform.position.x);

		for (int i = 0; i < 10; i++) editor.MoveDown();
		// Under a culture that uses a comma as its decimal separator, the saved 1.5 must still
		// read back as 1.5 after the restart.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Press("Building", editor, "SpawnObject");
		GameObject doomed = editor.currentObject;
		// A deleted piece is gone before the save, so it must not come back after the restart.
		editor.DeleteObject();
		Assert.True(doomed == null);
		Press("Save Run Button", editor, "ButtonPressed");
		Assert.True(editor.guiElements[2].activeSelf);

		// Restarts on the same data directory. The scene should hold the seeded road and building
		// plus the new road; the deleted building should be absent.
		Host.Fresh(data);
		Editor();
		Assert.Equal(new[] { "Building(Clone)", "Road(Clone)", "Road(Clone)" }, SceneNames().Where(n => n.Contains("(Clone)")).OrderBy(n => n));
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<GameObject>(), go => go.name == "Road(Clone)" && go.transform.position == new Vector3(1.5f, 0, 1.5f));
	}

	[Fact]
	public void EditorStartsEmptyWithoutASaveAndSwitchesTabs() {
		Host.Fresh();
		LevelEditor editor = Editor();
		// Without a save file, Start places no pieces.
		Assert.DoesNotContain(SceneNames(), n => n.Contains("(Clone)"));
		Assert.Equal(new[] { true, false, false }, editor.tabs.Select(t => t.activeSelf));
		Press("Destinations Button", editor, "TabActivate");
		Assert.Equal(new[] { false, true, false }, editor.tabs.Select(t => t.activeSelf));
		// Pause hides guiElements[0].
		Press("Pause Button", editor, "ButtonPressed");
		Assert.False(editor.guiElements[0].activeSelf);
		Press("Main Menu Button", editor, "ButtonPressed");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TestDriveSpawnsTheTruckAndADeliveryResetsTheTrailer() {
		Host.Fresh();
		LevelEditor editor = Editor();
		// Deactivates every trailer model, so the later single-active assertion shows that
		// VehiclePressed turns exactly one of them on.
		foreach (GameObject t in editor.trailers) t.SetActive(false);
		Press("Truck 1 Background", editor, "VehiclePressed");
		GameObject truck = editor.truck;
		Assert.Equal("Truck 1(Clone)", truck.name);
		Assert.Equal(new Vector3(0, 1, -30), truck.transform.position);
		Assert.Same(truck.transform, editor.sfc.target);
		Assert.Same(editor.controls[0], truck.GetComponent<MobileCarController>().throttleButton.texture);
		Assert.True(editor.trailer.activeSelf);
		Assert.Single(editor.trailers, t => t.activeSelf);

		// Stands in for the hitch joint, which a delivery removes.
		truck.AddComponent<CharacterJoint>();
		editor.trailer.transform.position = new Vector3(100, 0, 100);
		// Entering the parking indicator with an object named "Trailer" counts as a delivery. The
		// trailer becomes kinematic and goes back to (-20, 1, 0), away from the (100, 0, 100) set
		// above.
		Host.Enter(new GameObject("Parking").AddComponent<LevelEditorParkingIndicator>(), "Trailer");
		Assert.Null(truck.GetComponent<CharacterJoint>());
		Assert.True(editor.trailer.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(new Vector3(-20, 1, 0), editor.trailer.transform.position);
		Assert.Single(editor.trailers, t => t.activeSelf);

		Press("Back To Editor Button", editor, "ButtonPressed");
		Assert.True(truck == null);
		Assert.True(editor.guiElements[3].activeSelf);
		Assert.False(editor.trailer.activeSelf);
	}

	/// <summary>
	/// Builds a challenge maker whose nine placeable prefabs carry the tag the maker uses to
	/// collect and clear the scene. It also sets up a level-list row prefab with a button and a
	/// child label, and places a green box at (1.5, 0, 2) and a container group to be saved. The
	/// run menu is turned off so that GenerateLevelText can be seen turning it on.
	/// </summary>
	static ChallengeMakerLevelGenerator Maker() {
		ChallengeMakerLevelGenerator maker = Host.Build<ChallengeMakerLevelGenerator>("Challenge Maker");
		GameObject[] prefabs = { maker.greenBox, maker.redBox, maker.grayBox, maker.woodenBox, maker.redBarrier, maker.greenTruck, maker.redTruck, maker.container, maker.containerGroup };
		string[] names = { "Green Box", "Red Box", "Gray Box", "Wooden Box", "Red Barrier", "Green Truck", "Red Truck", "Container", "Container Group" };
		for (int i = 0; i < prefabs.Length; i++) {
			prefabs[i].name = names[i];
			prefabs[i].tag = "Challenge_Maker_Prefab";
			Engine.Prefab(prefabs[i]);
		}
		maker.table.AddComponent<UIGrid>();
		GameObject row = new GameObject("Row");
		row.AddComponent<UIButton>();
		new GameObject("Label").AddComponent<UILabel>().transform.parent = row.transform;
		Engine.Prefab(row);
		maker.filenameForTablePrefab = row;
		// The x of 1.5 has a fraction, so the culture switch in the tests changes how this value
		// could be formatted.
		UnityEngine.Object.Instantiate(maker.greenBox).transform.position = new Vector3(1.5f, 0, 2);
		UnityEngine.Object.Instantiate(maker.containerGroup);
		maker.runMenu.SetActive(false);
		return maker;
	}

	[Fact]
	public void ChallengeIsSavedListedAndOpenedAgain() {
		string data = Host.Fresh();
		ChallengeMakerLevelGenerator maker = Maker();
		// This extra container makes three tagged objects in the scene.
		UnityEngine.Object.Instantiate(maker.container);
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		maker.levelSaveName.value = "My Level";
		maker.GenerateLevelText();
		Assert.True(maker.runMenu.activeSelf);
		Assert.False(maker.fileSaveMenu.activeSelf);
		// The save name "My Level" becomes the file CM_My_Level.txt: the space is replaced by an
		// underscore and "CM_" is added in front.
		string saved = File.ReadAllText(Path.Combine(data, "CM_My_Level.txt"));
		Assert.Contains("\"Green Box(Clone)\", \"x\":1.5, \"y\":0, \"z\":2", saved);
		Assert.Contains("Container Group(Clone)", saved);

		maker.DisplayLevelSelectMenu();
		// Opening the list twice must still leave one row, so the table is rebuilt rather than
		// added to.
		maker.DisplayLevelSelectMenu();
		Assert.Equal(1, maker.table.transform.childCount);
		Transform row = maker.table.transform.GetChild(0);
		Assert.Equal("My_Level", row.GetComponentInChildren<UILabel>().text);

		// Loading the row replaces what is in the scene. The three tagged objects come back once
		// each, and the box returns to its saved position.
		Host.Click(row);
		Assert.False(maker.levelSelectMenu.activeSelf);
		Assert.Equal(new[] { "Container Group(Clone)", "Container(Clone)", "Green Box(Clone)" },
			GameObject.FindGameObjectsWithTag("Challenge_Maker_Prefab").Select(go => go.name).OrderBy(n => n));
		Assert.Equal(new Vector3(1.5f, 0, 2), GameObject.Find("Green Box(Clone)").transform.position);
	}

	[Fact]
	public void ChallengeWithoutANameIsNotSavedButTheRunMenuStillShows() {
		string data = Host.Fresh();
		ChallengeMakerLevelGenerator maker = Maker();
		// With no save name entered, no CM_ file is written, yet the run menu still opens.
		maker.GenerateLevelText();
		Assert.Empty(Directory.GetFiles(data, "CM_*"));
		Assert.True(maker.runMenu.activeSelf);
	}

	/// <summary>Frames until the message window opens, five seconds at most.</summary>
	static void WaitForMessage(ChallengeMakerLevelGenerator maker) {
		// At most 200 steps with 25 ms sleeps, about five seconds of wall time, while the upload's
		// reply arrives asynchronously.
		for (int i = 0; i < 200 && !maker.messageWindow.activeSelf; i++) {
			Engine.Step(0.02f);
			Thread.Sleep(25);
		}
	}

	[Fact]
	public void UploadReachesTheLevelsServerOrReportsTheConnection() {
		Host.Fresh();
		IWebProxy original = HttpClient.DefaultProxy;
		// Binding to port 0 gets a free loopback port. The listener is stopped at once, so at
		// first nothing answers on that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		try {
			// Every request from HttpClient now goes to the loopback port, first as a refused
			// connection and later to the HttpListener below, which acts as the proxy.
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
			ChallengeMakerLevelGenerator maker = Maker();
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			maker.levelUploadName.value = "My Level";
			maker.messageWindow.SetActive(false);
			// With a name but no description the upload does not start: the button stays enabled
			// and no message opens.
			maker.UploadButtonPressed();
			Assert.True(maker.uploadButton.isEnabled);
			Host.Frames(1);
			Assert.False(maker.messageWindow.activeSelf);

			maker.levelUploadDescription.value = "Boxes";
			maker.UploadButtonPressed();
			// While an upload is pending the button is disabled. It is enabled again once the
			// failure message appears.
			Assert.False(maker.uploadButton.isEnabled);
			WaitForMessage(maker);
			Assert.Equal("Check the internet connection", maker.messageTitle.text);
			Assert.True(maker.uploadButton.isEnabled);

			using (var server = new HttpListener()) {
				// Listening on the proxy port receives the proxied request, so RawUrl carries the
				// full target address rather than just a path.
				server.Prefixes.Add("http://*:" + port + "/");
				server.Start();
				var request = server.GetContextAsync();
				maker.messageWindow.SetActive(false);
				maker.UploadButtonPressed();
				Assert.True(request.Wait(TimeSpan.FromSeconds(10)), "the upload never reached the server");
				HttpListenerContext context = request.Result;
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				context.Response.StatusCode = 200;
				context.Response.Close();
				WaitForMessage(maker);
				Assert.Equal("http://levels.example/truckerz/ul.php", context.Request.RawUrl);
				// The body is form-encoded, so the space in "My Level" arrives as "+", and the
				// level data must be URL-decoded before its "1.5" can be seen.
				Assert.Contains("name=My+Level", body);
				Assert.Contains("description=Boxes", body);
				Assert.Contains("leveldata=", body);
				Assert.Contains("\"x\":1.5,", WebUtility.UrlDecode(body));
				Assert.Equal("Level successfully uploaded!", maker.messageTitle.text);
				Assert.False(maker.uploadMenu.activeSelf);
				// After a successful upload the button stays disabled, so clicking it through its
				// own onClick must send no second request within 500 ms.
				maker.uploadButton.onClick.Add(new EventDelegate(maker, "UploadButtonPressed"));
				Host.Click(maker.uploadButton);
				Assert.False(server.GetContextAsync().Wait(500), "the disabled upload button uploaded again");
			}
		}
		finally {
			// Restores the process-wide proxy even when an assertion fails, so later tests are not
			// routed to a closed port.
			HttpClient.DefaultProxy = original;
		}
	}
}
