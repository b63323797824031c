// Stand-in for the game engine's runtime services: Time, Screen, Application, Debug, the
// immediate-mode GUI button and its Event, and Random.
using System;
using System.IO;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Screen {
		public static int width { get; private set; }
		public static int height { get; private set; }
		static Screen() { SetResolution(1024, 768, true); }
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class Application {
		static string dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "truck-game-data");
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		/// <summary>The last address given to OpenURL.</summary>
		public static string openedURL { get; private set; }

		/// <summary>Taken from the PERSISTENT_DATA_PATH setting (or set by the host); created when missing.</summary>
		public static string persistentDataPath {
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}

		/// <summary>Records the level and clears the scene's objects, as a scene change does.</summary>
		public static void LoadLevel(string name) {
			loadedLevelName = name;
			Engine.ClearScene();
		}

		public static void LoadLevel(int index) {
			loadedLevel = index;
			Engine.ClearScene();
		}

		public static void OpenURL(string url) { openedURL = url; }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
	}

	public class Event {
		public Vector2 mousePosition;
		/// <summary>The host's click for the current OnGUI pass, or null.</summary>
		public static Event current;
	}

	public static class GUI {
		/// <summary>True when the host's click for this OnGUI pass lies in the button.</summary>
		public static bool Button(Rect position, string text) {
			return Event.current != null && position.Contains(Event.current.mousePosition);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		/// <summary>max is excluded (and min returned when the range is empty).</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		/// <summary>max is included.</summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}
}
