using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds a scene's objects as the editor would, steps frames, presses
/// buttons and sends the engine's messages.
/// </summary>
public static class Host {
	/// <summary>A fresh start of the game, saving into its own new folder unless one is given.</summary>
	public static string Fresh(string dataPath = null) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Engine.Reset();
		Application.persistentDataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "truck-game-" + Guid.NewGuid().ToString("N"));
		return Application.persistentDataPath;
	}

	/// <summary>Adds the script to a new object and fills each empty field of an engine or widget
	/// type (objects, textures, cameras, toolkits, labels...) with a new object named after it.</summary>
	public static T Build<T>(string name) where T : Component, new() {
		T script = new GameObject(name).AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			if (f.GetValue(script) != null) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(script, new GameObject(f.Name));
			else if (f.FieldType == typeof(Texture)) f.SetValue(script, new Texture { name = f.Name });
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(Engine).Assembly && !f.FieldType.IsAbstract)
				f.SetValue(script, f.FieldType == typeof(Transform) ? new GameObject(f.Name).transform : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(new GameObject(f.Name), null));
		}
		return script;
	}

	public static void Frames(float seconds, float dt = 0.5f) {
		for (float t = 0; t < seconds; t += dt) Engine.Step(dt);
	}

	/// <summary>The texts of the scene's toolkits that are not hidden.</summary>
	public static string[] Texts() {
		return UnityEngine.Object.FindObjectsOfType<UIToolkit>().SelectMany(k => k.visibleTexts).Select(t => t.text.Trim()).ToArray();
	}

	/// <summary>Presses the shown button labelled with this text, or else drawn with this sprite.</summary>
	public static void Press(string textOrSprite) {
		UIToolkit[] kits = UnityEngine.Object.FindObjectsOfType<UIToolkit>();
		UIButtonNGUI button = kits.SelectMany(k => k.visibleTexts).Where(t => t.text.Trim() == textOrSprite).Select(t => t.parentUIObject).OfType<UIButtonNGUI>().FirstOrDefault()
			?? kits.SelectMany(k => k.sprites).OfType<UIButtonNGUI>().First(b => b.filename == textOrSprite && !b.hidden);
		button.press();
	}

	/// <summary>NGUI's click on the object.</summary>
	public static void Click(Component target) { target.gameObject.SendMessage("OnClick"); }

	/// <summary>A collider of that name enters the trigger; returns the collider.</summary>
	public static Collider Enter(Component trigger, string colliderName) {
		Collider c = new GameObject(colliderName).AddComponent<Collider>();
		trigger.gameObject.SendMessage("OnTriggerEnter", c);
		return c;
	}
}
