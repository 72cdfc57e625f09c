// Stand-in for the Unity engine (UnityEngine): Resources (text from Resources/ beside the app, else what the host registered) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public sealed class Resources
	{
		internal static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string ext in new[] { ".txt", ".xml", ".bytes" })
				{
					string file = FindFile(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ext);
					if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
				}
			}
			return s_Assets.TryGetValue(path, out Object asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		// Unity's resource paths ignore case; the file system here may not.
		static string FindFile(string dir, string relative)
		{
			foreach (string part in relative.Split('/'))
			{
				if (!Directory.Exists(dir)) return null;
				dir = Directory.EnumerateFileSystemEntries(dir).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
				if (dir == null) return null;
			}
			return File.Exists(dir) ? dir : null;
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

		// The array's element type is the type asked for, as Unity's, so "as T[]" works on it.
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			Object[] found = GameObject.AllObjects().Concat(s_Assets.Values).Where(type.IsInstanceOfType).Distinct().ToArray();
			Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return typed;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public byte[] bytes => m_Bytes;
		public string text => new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true).ReadToEnd();
		public override string ToString() => text;
	}
}
