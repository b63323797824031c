using System.Globalization;
using UnityEngine;

/// <summary>What the tests share: a part put under a parent, and an amount read from a price text.</summary>
static class Scene {
	public static T Part<T>(string name, Component parent) where T : Component, new() {
		T part = new GameObject(name).AddComponent<T>();
		part.transform.parent = parent.transform;
		return part;
	}

	/// <summary>The en-US amount that starts at the text's dollar sign.</summary>
	public static int Money(string text) { return (int)decimal.Parse(text.Substring(text.IndexOf('$')).Split(' ')[0], NumberStyles.Currency, new CultureInfo("en-US")); }
}
