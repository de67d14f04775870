// Stand-in for Unity's engine, not Unity itself: saved preferences, kept in a small text file
// (one "key<TAB>int|float<TAB>value" line each) that the host chooses.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		/// <summary>The file the values are read from on first use and written to by Save.</summary>
		public static string path
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null)
					return values;
				values = new Dictionary<string, object>();
				if (File.Exists(file))
				{
					foreach (var line in File.ReadAllLines(file))
					{
						var parts = line.Split('\t');
						if (parts.Length != 3)
							continue;
						if (parts[1] == "int")
							values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
						else
							values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }

		public static int GetInt(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static float GetFloat(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is float ? (float)value : 0f;
		}

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in Values)
				lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "float") + "\t" + string.Format(CultureInfo.InvariantCulture, "{0:R}", pair.Value));
			File.WriteAllLines(file, lines);
		}
	}
}
