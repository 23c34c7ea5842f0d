// Stand-in for PreviewLabs.PlayerPrefs (not served): a small key store kept in one file under
// Application.persistentDataPath, read on first use and written on every Set.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		private static string file;

		private static Dictionary<string, string> values;

		private static Dictionary<string, string> Values()
		{
			string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
			if (file != path)
			{
				file = path;
				values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
			}
			return values;
		}

		public static bool HasKey(string key)
		{
			return Values().ContainsKey(key);
		}

		public static string GetString(string key)
		{
			return Values()[key];
		}

		public static int GetInt(string key)
		{
			return int.Parse(Values()[key]);
		}

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}
	}
}
