// Stand-in for UnityEngine.PlayerPrefs: int, float and string settings kept in a plain text file (one "kind key value" a line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string mPath;
		static Dictionary<string, object> mValues;

		/// <summary>
		/// The settings file (default: NinjaRunner/PlayerPrefs.txt in the user's local application data, else beside the
		/// program). Setting it reads that file (a missing file means no settings): tests set a fresh one.
		/// </summary>
		public static string Path
		{
			get
			{
				if (mPath == null)
				{
					string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					if (string.IsNullOrEmpty(folder))
					{
						folder = AppContext.BaseDirectory;
					}
					mPath = System.IO.Path.Combine(folder, "NinjaRunner", "PlayerPrefs.txt");
				}
				return mPath;
			}
			set
			{
				mPath = value;
				mValues = null;
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (mValues == null)
				{
					mValues = new Dictionary<string, object>();
					if (File.Exists(Path))
					{
						foreach (string line in File.ReadAllLines(Path, Encoding.UTF8))
						{
							string[] parts = line.Split('\t');
							if (parts.Length != 3)
							{
								continue;
							}
							string key = Uri.UnescapeDataString(parts[1]);
							string text = Uri.UnescapeDataString(parts[2]);
							switch (parts[0])
							{
								case "i":
									mValues[key] = int.Parse(text, CultureInfo.InvariantCulture);
									break;
								case "f":
									mValues[key] = float.Parse(text, CultureInfo.InvariantCulture);
									break;
								default:
									mValues[key] = text;
									break;
							}
						}
					}
				}
				return mValues;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		/// <summary>
		/// Each change rewrites the whole file at once, unlike Unity, which keeps changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		static void Put(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			Put(key, value);
		}

		public static string GetString(string key)
		{
			return Get(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			return Get(key, defaultValue);
		}

		public static void SetString(string key, string value)
		{
			Put(key, value ?? "");
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
			{
				Save();
			}
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		/// <summary>Writes the file (every change writes it too).</summary>
		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				text.Append(kind).Append('\t').Append(Uri.EscapeDataString(pair.Key)).Append('\t').Append(Uri.EscapeDataString(value)).Append('\n');
			}
			string folder = System.IO.Path.GetDirectoryName(Path);
			if (!string.IsNullOrEmpty(folder))
			{
				Directory.CreateDirectory(folder);
			}
			File.WriteAllText(Path, text.ToString(), Encoding.UTF8);
		}
	}
}
