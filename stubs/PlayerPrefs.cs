// Replacement for the PreviewLabs PlayerPrefs plug-in: values kept in memory, written by Flush to
// one file in Application.persistentDataPath and read back from it on the first read.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace PreviewLabs {
	public static class PlayerPrefs {
		static Dictionary<string, object> values;
		static string loadedFrom;

		/// <summary>
		/// Engine.OnReset drops the cache so the next read reloads the file; the plug-in has no
		/// such hook and keeps its table for the whole run.
		/// </summary>
		static PlayerPrefs() { Engine.OnReset += () => values = null; }

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		/// <summary>Each line: key, type letter and value, separated by tabs.</summary>
		static Dictionary<string, object> Values {
			get {
				if (values != null && loadedFrom == FilePath) return values;
				values = new Dictionary<string, object>();
				loadedFrom = FilePath;
				if (File.Exists(FilePath))
					foreach (string[] p in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3)) {
						if (p[1] == "i") values[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
						if (p[1] == "f") values[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
						if (p[1] == "b") values[p[0]] = p[2] == "True";
					}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return Get<int>(key); }
		public static float GetFloat(string key) { return Get<float>(key); }
		public static bool GetBool(string key) { return Get<bool>(key); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetBool(string key, bool value) { Values[key] = value; }

		static T Get<T>(string key) {
			object value;
			return Values.TryGetValue(key, out value) && value is T ? (T)value : default(T);
		}

		public static void Flush() {
			File.WriteAllLines(FilePath, Values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : v.Value is float ? "f" : "b") + "\t"
				+ System.Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}

		public static void DeleteAll() {
			Values.Clear();
			File.Delete(FilePath);
		}
	}
}
