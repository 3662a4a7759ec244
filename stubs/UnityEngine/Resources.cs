// Stand-in for Unity's engine: Resources (the host's registered prefabs, and the Resources folder beside the build).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();   // by file, so a load gives the same asset again

		public static Object Load(string path) => Load(path, typeof(Object));

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (prefabs.TryGetValue(path, out GameObject prefab))
				return prefab;
			int slash = path.LastIndexOf('/');
			string dir = Folder(slash < 0 ? "" : path.Substring(0, slash)), file = path.Substring(slash + 1);
			if (dir == null)
				return null;
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
				.Where(f => Path.GetFileNameWithoutExtension(f).Equals(file, StringComparison.OrdinalIgnoreCase))
				.Select(Asset).FirstOrDefault(systemTypeInstance.IsInstanceOfType);
		}

		// Every asset of type T in that folder and below it.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Folder(path);
			IEnumerable<Object> files = dir == null ? new Object[0]
				: Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal).Select(Asset);
			return files.OfType<T>().ToArray();
		}

		// The folder under ResourcesPath, each part of the path matched without regard to case.
		static string Folder(string path)
		{
			string dir = EngineHost.ResourcesPath;
			foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
			{
				if (!Directory.Exists(dir))
					return null;
				dir = Directory.GetDirectories(dir).FirstOrDefault(d => Path.GetFileName(d).Equals(part, StringComparison.OrdinalIgnoreCase));
			}
			return Directory.Exists(dir) ? dir : null;
		}

		static Object Asset(string file)
		{
			if (loaded.TryGetValue(file, out Object asset))
				return asset;
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".xml":
					asset = new TextAsset(File.ReadAllText(file));
					break;
				case ".png":   // the IHDR chunk: width and height, big-endian, at bytes 16 and 20
					byte[] png = File.ReadAllBytes(file);
					asset = new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
					break;
				case ".wav":
					asset = new AudioClip(name, WavLength(File.ReadAllBytes(file)));
					break;
				case ".ttf":   // a font and its material: placeholders, nothing is drawn
					asset = new Font();
					break;
				case ".mat":
					asset = new Material(Shader.Find("GUI/Text Shader"));
					break;
				default:
					return null;
			}
			asset.name = name;
			return loaded[file] = asset;
		}

		static int BigEndian(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];

		// Seconds of sound: the "data" chunk's size over the byte rate of the "fmt " chunk.
		static float WavLength(byte[] wav)
		{
			int byteRate = 0;
			for (int at = 12; at + 8 <= wav.Length; )
			{
				string id = System.Text.Encoding.ASCII.GetString(wav, at, 4);
				int size = BitConverter.ToInt32(wav, at + 4);
				if (id == "fmt ")
					byteRate = BitConverter.ToInt32(wav, at + 16);
				else if (id == "data")
					return byteRate > 0 ? (float)size / byteRate : 0f;
				at += 8 + size + (size & 1);
			}
			return 0f;
		}

		internal static void Clear()
		{
			prefabs.Clear();
			loaded.Clear();
		}
	}
}
