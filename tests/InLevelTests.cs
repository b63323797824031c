/*
 * Covers the controls used inside levels: immediate-mode buttons hit through a fake mouse event,
 * the training menu's scene loads, a course whose number comes from the scene name, the pause
 * menus offline and online, the three-step camera cycle, and the touch layout that only control
 * type 1 rearranges. Each test starts from Host.Fresh because time scale, loaded level and saved
 * values are shared across tests.
 */
using UnityEngine;
using Xunit;

/// <summary>Immediate-mode buttons, the training menu, the NGUI course,
/// the in-level pause menus and the touch layout.</summary>
public class InLevelTests {
	/// <summary>
	/// Sets a mouse position as the current event, runs the script's OnGUI once so its GUI.Button
	/// calls can see the click, then clears the event so no later OnGUI sees it.
	/// </summary>
	static void ClickGUI(Component script, float x, float y) {
		Event.current = new Event { mousePosition = new Vector2(x, y) };
		script.SendMessage("OnGUI");
		Event.current = null;
	}

	[Fact]
	public void ImmediateModeButtonsActOnlyOnClicksInside() {
		Host.Fresh();
		MainMenuGUI menu = new GameObject("Menu").AddComponent<MainMenuGUI>();
		CameraChanger changer = Host.Build<CameraChanger>("Camera Changer");
		Engine.Step(0.02f);
		// A click at (10, 10) misses every main-menu button, so no level is loaded.
		ClickGUI(menu, 10, 10);
		Assert.Equal("", Application.loadedLevelName);
		// The same point clicked twice switches from the interior camera to the exterior one and
		// back again.
		ClickGUI(changer, 50, 20);
		Assert.False(changer.interiorCam.enabled);
		Assert.True(changer.exteriorCam.enabled);
		ClickGUI(changer, 50, 20);
		Assert.True(changer.interiorCam.enabled);
		Assert.False(changer.exteriorCam.enabled);
		ClickGUI(menu, 150, 150);
		Assert.Equal("TrainingCenter", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("OnlineChallengesPressed", "OnlineChallenges")]
	[InlineData("ChallengeMakerPressed", "ChallengeMaker")]
	[InlineData("BackPressed", "MainMenu")]
	public void TrainingMenuLoadsItsScenesBehindTheLoadingScreen(string button, string level) {
		Host.Fresh();
		TrainingMenuController menu = Host.Build<TrainingMenuController>("Training Menu");
		// The loading screen starts disabled so the assertion shows that each button turns it on.
		menu.loadingScreen.enabled = false;
		menu.SendMessage(button);
		Assert.True(menu.loadingScreen.enabled);
		Assert.False(menu.container.activeSelf);
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void TrainingChallengesShowTheGrid() {
		Host.Fresh();
		TrainingMenuController menu = Host.Build<TrainingMenuController>("Training Menu");
		menu.grid.SetActive(false);
		menu.TrainingChallengesPressed();
		Assert.True(menu.grid.activeSelf);
		Assert.False(menu.container.activeSelf);
	}

	[Theory]
	[InlineData("Course_4", "scorelvl4float", "Course_5")]
	[InlineData("Course_9", "scorelvl9float", "MainMenu")]
	public void NguiCourseTakesItsNumberFromTheSceneName(string scene, string key, string next) {
		Host.Fresh();
		// The scene name sets the course number. Course_4 saves under scorelvl4float and leads to
		// Course_5, while Course_9 is the last course and leads to MainMenu.
		Application.LoadLevel(scene);
		Course_Manager_NGUI course = new GameObject("Course Manager").AddComponent<Course_Manager_NGUI>();
		// These objects are never assigned to the course, so their names alone connect them to it.
		UIButton start = new GameObject("Control - Simple Button").AddComponent<UIButton>();
		start.onClick.Add(new EventDelegate(course, "StartPressed"));
		UILabel training = new GameObject("Training").AddComponent<UILabel>();
		UILabel objective = new GameObject("Objective").AddComponent<UILabel>();
		GameObject nextButton = new GameObject("Next Level Button");
		Engine.Step(0.02f);
		Assert.Equal(0, Time.timeScale);
		Assert.False(nextButton.activeSelf);
		Host.Click(start);
		Assert.False(start.gameObject.activeSelf);
		// Seven frames after Start give "7.00 s", one second per frame as in the other course
		// tests.
		Host.Frames(7);
		Host.Enter(course, "Truck");
		Assert.Equal("Level completed!", training.text);
		Assert.Equal("Well done!\n Time: 7.00 s", objective.text);
		Assert.True(nextButton.activeSelf);
		// After completion the start button is hidden, and clicking it does not restart the clock.
		Host.Click(start);
		Assert.Equal(0, Time.timeScale);
		course.NextLevelPressed();
		Assert.Equal(7f, PreviewLabs.PlayerPrefs.GetFloat(key));
		Assert.Equal(next, Application.loadedLevelName);
	}

	[Fact]
	public void PauseMenuStopsTheClockAndItsButtonsRetryGoHomeSwitchCamerasAndMirrors() {
		Host.Fresh();
		Application.LoadLevel("Course_2");
		GameGUI gui = Host.Build<GameGUI>("Game GUI");
		Engine.Step(0.02f);
		Assert.Empty(Host.Texts());
		// Pausing stops time and lists three buttons. Pressing the same button again resumes and
		// clears them, and so does Continue.
		Host.Press("Pause Button.png");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "Main Menu", "Retry Level", "Continue" }, Host.Texts());
		Host.Press("Pause Button.png");
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Host.Texts());
		Host.Press("Pause Button.png");
		Host.Press("Continue");
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Host.Texts());
		Host.Press("Camera Button.png");
		Assert.False(gui.interiorCamera.enabled);
		Assert.True(gui.exteriorCamera.enabled);
		// One press of the mirrors button hides both rear cameras.
		Host.Press("Rear Mirrors Button.png");
		Assert.False(gui.rearLeftCamera.activeSelf || gui.rearRightCamera.activeSelf);
		Host.Press("Pause Button.png");
		// Retry reloads the current scene and sets the time scale back to 1 so the new scene is
		// not frozen.
		Host.Press("Retry Level");
		Assert.Equal("Course_2", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);

		// A fresh GUI is needed for the menu test that follows the retry's scene load.
		Host.Build<GameGUI>("Game GUI");
		Engine.Step(0.02f);
		Host.Press("Pause Button.png");
		Host.Press("Main Menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ThirdCameraCycleShowsTheInteriorControlsOnlyInside() {
		Host.Fresh();
		GameGUIThirdCamera gui = Host.Build<GameGUIThirdCamera>("Game GUI");
		Engine.Step(0.02f);
		// Each press moves to the next camera: exterior, then the touch-rotate camera, then
		// interior. The interior controls are shown only on the last of these.
		Host.Press("Camera Button.png");
		Assert.True(gui.exteriorCamera.enabled && !gui.interiorCamera.enabled);
		Assert.False(gui.interiorCamControls.activeSelf);
		Host.Press("Camera Button.png");
		Assert.True(gui.touchRotateCamera.enabled && !gui.exteriorCamera.enabled);
		Host.Press("Camera Button.png");
		Assert.True(gui.interiorCamera.enabled && !gui.touchRotateCamera.enabled);
		Assert.True(gui.interiorCamControls.activeSelf);
	}

	[Fact]
	public void OnlinePauseKeepsTheClockAndOffersEmergencyResetAndDisconnect() {
		Host.Fresh();
		OnlineCareer career = Host.Build<OnlineCareer>("Online Career Manager");
		career.destinations = new[] { new GameObject("Harbour") };
		career.truck.AddComponent<Rigidbody>().velocity = new Vector3(3, 0, 4);
		career.truck.transform.position = new Vector3(50, 2, 50);
		Host.Build<OnlineGameGUI>("Play GUI");
		Engine.Step(0.02f);
		// The online pause leaves the time scale at 1, and it offers Disconnect and Emergency
		// Reset in place of Main Menu and Retry.
		Host.Press("Pause Button.png");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(new[] { "Disconnect", "Emergency Reset", "Continue" }, Host.Texts());
		// The reset moves the truck from (50, 2, 50) to (0, 1, 0) and clears its 5 m/s velocity of
		// (3, 0, 4).
		Host.Press("Emergency Reset");
		Assert.Equal(new Vector3(0, 1, 0), career.truck.transform.position);
		Assert.Equal(Vector3.zero, career.truck.GetComponent<Rigidbody>().velocity);
		Network.InitializeServer(20, 25002, false);
		Host.Press("Disconnect");
		Assert.False(Network.isServer);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(typeof(ControllerManager))]
	[InlineData(typeof(OnlineControllerManager))]
	public void TouchControlsMoveThePedalsAndMirrorsOnlyForControlTypeOne(System.Type manager) {
		// Runs both control types in one test, with Host.Fresh before each, so each pass reads its
		// own saved controlType.
		foreach (int controlType in new[] { 0, 1 }) {
			Host.Fresh();
			PreviewLabs.PlayerPrefs.SetInt("controlType", controlType);
			// Host.Build is generic, so reflection calls it with the manager type from the test
			// data. The fields are then read by name, which works because both managers use the
			// same field names.
			Component layout = (Component)typeof(Host).GetMethod("Build").MakeGenericMethod(manager).Invoke(null, new object[] { "Controls" });
			GameObject gas = (GameObject)manager.GetField("gas").GetValue(layout);
			GameObject brake = (GameObject)manager.GetField("brake").GetValue(layout);
			GameObject left = (GameObject)manager.GetField("left").GetValue(layout);
			Camera leftMirror = ((GameObject)manager.GetField("rearLeftCamera").GetValue(layout)).AddComponent<Camera>();
			Camera rightMirror = ((GameObject)manager.GetField("rearRightCamera").GetValue(layout)).AddComponent<Camera>();
			// Both mirrors start at x 0.3 so that a move is visible. With control type 1 the right
			// mirror ends at x 0.8, which is 1 minus its 0.2 width, and the left mirror at x 0;
			// with type 0 both stay where they were.
			leftMirror.rect = rightMirror.rect = new Rect(0.3f, 0.6f, 0.2f, 0.25f);
			// The left control starts inactive, and only control type 1 turns it on.
			left.SetActive(false);
			Engine.Step(0.02f);
			Assert.Equal(controlType == 1 ? new Vector3(0.92f, 0.29f, 0) : Vector3.zero, gas.transform.position);
			Assert.Equal(controlType == 1 ? new Vector3(0.92f, 0.07f, 0) : Vector3.zero, brake.transform.position);
			Assert.Equal(controlType == 1 ? new Rect(0.8f, 0.39f, 0.2f, 0.25f) : new Rect(0.3f, 0.6f, 0.2f, 0.25f), rightMirror.rect);
			Assert.Equal(controlType == 1 ? 0 : 0.3f, leftMirror.rect.x);
			Assert.Equal(controlType == 1, left.activeSelf);
		}
	}
}
