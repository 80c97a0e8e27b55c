// Stand-in for UnityEngine.PlayerPrefs (Unity engine): key/values kept in a file under Application.persistentDataPath, in
// a folder of their own (shared_prefs), as a phone keeps them apart from the app's files.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath => Path.Combine(Application.persistentDataPath, "shared_prefs", "PlayerPrefs.json");

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return values;
			}
		}
		internal static void Reload() => values = null;
		// written at once: a headless run has no quit hook to save on
		static void Put(string key, string value) { Values[key] = value; Save(); }

		public static void SetString(string key, string value) => Put(key, "s" + value);
		public static void SetInt(string key, int value) => Put(key, "i" + value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Put(key, "f" + value.ToString("R", CultureInfo.InvariantCulture));
		public static string GetString(string key) => Values.TryGetValue(key, out var v) && v[0] == 's' ? v.Substring(1) : "";
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v[0] == 'i' ? int.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
		public static float GetFloat(string key) => Values.TryGetValue(key, out var v) && v[0] == 'f' ? float.Parse(v.Substring(1), CultureInfo.InvariantCulture) : 0f;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath + ".tmp", JsonSerializer.Serialize(Values));
			File.Move(FilePath + ".tmp", FilePath, true);
		}
	}
}
