// Stand-in for UnityEngine.PlayerPrefs (engine absent): kept in Application.persistentDataPath/playerprefs.txt,
// written on every change, read lazily (again after Engine.Reset).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> s_data;
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

		static Dictionary<string, object> Data
		{
			get
			{
				if (s_data != null) return s_data;
				s_data = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						var p = line.Split('\t');
						if (p.Length != 3) continue;
						string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
						s_data[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return s_data;
			}
		}

		/// <summary>
		/// Writes the whole file on every set, unlike Unity, which writes only on Save or when the
		/// application quits.
		/// </summary>
		static void Set(string key, object v) { Data[key] = v; Save(); }
		static T Get<T>(string key, T def) => Data.TryGetValue(key, out var v) && v is T t ? t : def;

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static bool HasKey(string key) => Data.ContainsKey(key);

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Data)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(t + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(v));
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}
	}
}
