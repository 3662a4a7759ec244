// Stand-in for Unity's engine: PlayerPrefs, kept in memory and in the file the host names (one "kind<TAB>key<TAB>value" a line).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;
		static bool dirty;

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");

		public static bool HasKey(string key) => values.ContainsKey(key);

		static void Set(string key, object value)
		{
			values[key] = value;
			dirty = true;
		}

		// Written on Save and at the end of every frame that changed a value.
		internal static void Flush()
		{
			if (dirty)
				Save();
		}

		public static void Save()
		{
			dirty = false;
			if (file != null)
				File.WriteAllLines(file, values.Select(p => Kind(p.Value) + "\t" + Escape(p.Key) + "\t" + Escape(p.Value.ToString())));
		}

		static char Kind(object v) => v is int ? 'i' : 's';

		// Reads the file (if there is one) and saves to it from now on; null forgets everything.
		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]), text = Unescape(parts[2]);
				values[key] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture) : (object)text;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length)
				{
					sb.Append(s[i]);
					continue;
				}
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
