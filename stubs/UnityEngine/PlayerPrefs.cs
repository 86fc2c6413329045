// Stand-in for Unity's PlayerPrefs: kept in memory and written by Save() (and on quit) to
// <Application.persistentDataPath>/PlayerPrefs.json as {"key": {"int"|"float"|"string": value}, ...}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Only the two-argument GetInt and GetFloat are defined here, and HasKey, DeleteKey and
	/// DeleteAll are absent, unlike Unity, which also has one-argument getters returning 0 and
	/// those three members.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
					Reload();
				return values;
			}
		}

		internal static void Reload()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath))
				return;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
					foreach (JsonProperty p in doc.RootElement.EnumerateObject())
						foreach (JsonProperty v in p.Value.EnumerateObject())
							values[p.Name] = v.Name == "int" ? v.Value.GetInt32() : v.Name == "float" ? v.Value.GetSingle() : (object)v.Value.GetString();
			}
			catch (Exception e)
			{
				Debug.LogWarning("PlayerPrefs: could not read " + FilePath + ": " + e.Message);
			}
		}

		public static void Save()
		{
			if (values == null)
				return;
			Dictionary<string, Dictionary<string, object>> o = new Dictionary<string, Dictionary<string, object>>();
			foreach (KeyValuePair<string, object> kv in values)
				o[kv.Key] = new Dictionary<string, object> { { kv.Value is int ? "int" : kv.Value is float ? "float" : "string", kv.Value } };
			File.WriteAllText(FilePath, JsonSerializer.Serialize(o, new JsonSerializerOptions { WriteIndented = true }));
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
	}
}
