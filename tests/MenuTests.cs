/*
 * Covers the main menu's drive button, its options panel, the best-times list and the level
 * select. Host.Fresh(data) acts as a restart on the same saved data, which shows that options
 * persist only after Save. The assembly-wide setting below makes all tests run one at a time,
 * because they share time scale, the loaded level, saved preferences, the current culture and
 * static fields.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The main menu, its options and best times, and the level select.</summary>
public class MenuTests {
	/// <summary>
	/// The main menu needs a restore-purchases controller. The step runs Start before any button is
	/// pressed.
	/// </summary>
	static GUIMainMenu MainMenu() {
		GUIMainMenu menu = Host.Build<GUIMainMenu>("Main Menu");
		menu.restorePurchaseController = Host.Build<RestorePurchasesController>("Restore Purchases Controller");
		Engine.Step(0.02f);
		return menu;
	}

	[Theory]
	[InlineData(1024, false, true)]
	[InlineData(480, true, false)]
	public void DriveShowsTheLoadingScreenOfTheScreenSizeAndLoadsTheLevelSelect(int width, bool sd, bool hd) {
		Host.Fresh();
		Screen.SetResolution(width, 320, true);
		GUIMainMenu menu = MainMenu();
		Host.Press("Drive_Button.png");
		Assert.Equal(sd, menu.loadingScreenSD.enabled);
		Assert.Equal(hd, menu.loadingScreenHD.enabled);
		Assert.False(menu.objectZaUI.activeSelf);
		Assert.Equal("NewLevelSelect", Application.loadedLevelName);
	}

	[Fact]
	public void OptionsCycleAndTheSavedChoicesComeBackFromTheFileAfterARestart() {
		string data = Host.Fresh();
		MainMenu();
		Host.Press("Options_Button.png");
		Assert.Equal(new[] { "Steer By: Tilt", "Units: Metric", "Steering: Fastest", "Save", "Restore Purchases" }, Host.Texts());
		// Steering goes from Fastest to Slowest to Slow, one step per press. Units and steer mode
		// each switch to their other value.
		Host.Press("Steering: Fastest");
		Host.Press("Steering: Slowest");
		Host.Press("Units: Metric");
		Host.Press("Steer By: Tilt");
		Assert.Equal(new[] { "Steer By: Touch", "Units: Imperial", "Steering: Slow", "Save", "Restore Purchases" }, Host.Texts());
		// Saving closes the panel. Only saved choices survive the restart below.
		Host.Press("Save");
		Assert.Empty(Host.Texts());

		Host.Fresh(data);
		MainMenu();
		Host.Press("Options_Button.png");
		Assert.Equal(new[] { "Steer By: Touch", "Units: Imperial", "Steering: Slow", "Save", "Restore Purchases" }, Host.Texts());
	}

	[Fact]
	public void ChoicesLeftUnsavedAreLostOnARestart() {
		string data = Host.Fresh();
		MainMenu();
		Host.Press("Options_Button.png");
		Host.Press("Steering: Fastest");
		// This restart comes without a press of Save, so the steering change is lost.
		Host.Fresh(data);
		MainMenu();
		Host.Press("Options_Button.png");
		Assert.Contains("Steering: Fastest", Host.Texts());
	}

	[Fact]
	public void OptionsReopenWithoutBuildingASecondPanel() {
		Host.Fresh();
		MainMenu();
		Host.Press("Options_Button.png");
		Host.Press("Save");
		// Opening the panel again after a save, and pressing twice, must still list exactly the
		// five options once.
		Host.Press("Options_Button.png");
		Host.Press("Options_Button.png");
		Assert.Equal(new[] { "Steer By: Tilt", "Units: Metric", "Steering: Fastest", "Save", "Restore Purchases" }, Host.Texts());
	}

	[Fact]
	public void BestTimesShowSavedAndMissingLevelsAndCloseTurnsTheCameraBackOn() {
		Host.Fresh();
		// Saving and flushing before the menu is built means the best-times list reads 42.5, shown
		// with two decimals as "42.50".
		PreviewLabs.PlayerPrefs.SetFloat("scorelvl1float", 42.5f);
		PreviewLabs.PlayerPrefs.Flush();
		GUIMainMenu menu = MainMenu();
		// The scores view turns the main camera off, and Close turns it back on.
		Host.Press("Scores_Button.png");
		Assert.False(menu.mainCamera.enabled);
		Assert.Equal("Level 1: 42.50 seconds", Host.Texts()[0]);
		Assert.Equal("Level 2 not completed", Host.Texts()[1]);
		Host.Press("Close");
		Assert.Empty(Host.Texts());
		Assert.True(menu.mainCamera.enabled);
	}

	[Fact]
	public void LevelSelectHasNineCoursesInThreeRowsAndCourseFiveLoadsItsScene() {
		Host.Fresh();
		LevelSelectGrid grid = Host.Build<LevelSelectGrid>("Level Select");
		Camera menuCamera = grid.objectZaUI.AddComponent<Camera>();
		Engine.Step(0.02f);
		// Nine courses produce nine sprites.
		Assert.Equal(9, grid.UIToolkitHD.sprites.Count);
		Host.Press("5.png");
		Assert.False(menuCamera.enabled);
		Assert.False(grid.backButtonNGUI.activeSelf);
		Assert.True(grid.loadingScreenHD.enabled);
		Assert.Equal("Course_5", Application.loadedLevelName);
	}
}
