// Stand-in for Unity's UnityEngine.Resources and TextAsset (engine stand-in): reads the Resources folder beside the
// program; text files are TextAssets, other files blank sprites, textures or clips named after the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return Encoding.UTF8.GetString(data); } }
	}

	public static class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".csv", ".json", ".xml", ".bytes", ".html", ".htm", ".yaml" };
		static readonly string[] audioExtensions = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
		internal static void Forget() { loaded.Clear(); }

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
		// Resource path of a file: relative to Resources/, '/' separated, without extension.
		static string PathOf(string file)
		{
			string rel = Path.GetRelativePath(Root, file).Replace('\\', '/');
			return rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
		}
		static IEnumerable<string> Files()
		{
			return Directory.Exists(Root) ? Directory.GetFiles(Root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal) : Enumerable.Empty<string>();
		}

		static Object Make(string file, Type type)
		{
			if (loaded.TryGetValue((file, type), out Object o))
				return o;
			string ext = Path.GetExtension(file).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(file);
			if (textExtensions.Contains(ext))
				o = new TextAsset(File.ReadAllBytes(file));
			else if (audioExtensions.Contains(ext))
				o = new AudioClip(name);
			else if (type == typeof(Sprite))
				o = new Sprite(name);
			else
				o = new Texture2D(name);
			o.name = name;
			o = type.IsInstanceOfType(o) ? o : null;
			return loaded[(file, type)] = o;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			path = path.Trim('/');
			return Files().Where(f => string.Equals(PathOf(f), path, StringComparison.OrdinalIgnoreCase))
				.Select(f => Make(f, type)).FirstOrDefault(o => o != null);
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			path = path.Trim('/');
			return Files().Where(f => path.Length == 0 || PathOf(f).StartsWith(path + "/", StringComparison.OrdinalIgnoreCase))
				.Select(f => Make(f, typeof(T))).OfType<T>().ToArray();
		}

		/// <summary>
		/// The operation is already done and nothing is unloaded here, while in Unity it frees
		/// unreferenced assets and finishes over later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}
}
