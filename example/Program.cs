using System;
using UnityEngine;

/// <summary>
/// The start: a main menu, its options and Drive, the level select, course 1 played to the goal,
/// and the best times back on the main menu. Prints what each screen shows.
/// </summary>
public static class Program {
	static void Show(string screen) {
		Console.WriteLine("[" + screen + "] level: " + Application.loadedLevelName);
		foreach (string text in Host.Texts()) Console.WriteLine("  " + text.Replace("\n", " / "));
	}

	static void MainMenu() {
		Application.LoadLevel("MainMenu");
		GUIMainMenu menu = Host.Build<GUIMainMenu>("Main Menu");
		menu.restorePurchaseController = Host.Build<RestorePurchasesController>("Restore Purchases Controller");
		Engine.Step(0.02f);
	}

	public static void Main() {
		Console.WriteLine("Saving to " + Host.Fresh());

		MainMenu();
		Host.Press("Options_Button.png");
		Show("Options");
		Host.Press("Steering: Fastest");
		Show("Steering pressed");
		Host.Press("Save");
		Show("Options saved");
		Host.Press("Drive_Button.png");
		Show("Drive");

		LevelSelectGrid grid = Host.Build<LevelSelectGrid>("Level Select");
		grid.objectZaUI.AddComponent<Camera>();
		Engine.Step(0.02f);
		Host.Press("1.png");
		Show("Course 1 pressed");

		Course_1 course = Host.Build<Course_1>("Course 1");
		Engine.Step(0.02f);
		Show("Course 1");
		Host.Press("Start");
		Host.Frames(12.5f);
		Host.Enter(course, "Truck Front");
		Show("Course 1 goal");
		Host.Press("Next level");
		Show("Next level");

		MainMenu();
		Host.Press("Scores_Button.png");
		Show("Best times");
	}
}
