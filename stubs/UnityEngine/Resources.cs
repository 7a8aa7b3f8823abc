// Stand-in for UnityEngine.Resources and TextAsset: Resources.Load reads the files of src/Resources,
// copied beside the program as Resources/ (Unity drops the extension from the path). Missing art and prefabs
// load as blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; private set; }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public TextAsset(byte[] data)
		{
			bytes = data;
		}
	}

	public static class Resources
	{
		/// <summary>The folder that stands for the project's Resources folders.</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		static readonly Dictionary<string, GameObject> mPrefabs = new Dictionary<string, GameObject>();

		/// <summary>A file at that path as a TextAsset; with no file, a blank prefab (a GameObject outside the scene).</summary>
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		/// <summary>
		/// TextAsset (or Object): the file at that path. GameObject: a blank prefab, the same one for the same path
		/// (Instantiate it to put a copy in the scene). Other asset types (textures, audio, ...): a blank one.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				string file = Find(path);
				if (file != null)
				{
					TextAsset asset = new TextAsset(File.ReadAllBytes(file));
					asset.name = Path.GetFileNameWithoutExtension(file);
					return asset;
				}
				if (type == typeof(TextAsset))
				{
					return null;
				}
			}
			if (type == typeof(Object) || type == typeof(GameObject))
			{
				GameObject prefab;
				if (!mPrefabs.TryGetValue(path, out prefab) || prefab == null)
				{
					prefab = new GameObject(Path.GetFileName(path), true);
					mPrefabs[path] = prefab;
				}
				return prefab;
			}
			return Blank(type, Path.GetFileName(path));
		}

		/// <summary>A blank asset of that type: made with its smallest constructor, numbers 8, others default.</summary>
		internal static Object Blank(Type type, string name)
		{
			if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract || typeof(Component).IsAssignableFrom(type))
			{
				return null;
			}
			ConstructorInfo best = null;
			foreach (ConstructorInfo c in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (best == null || c.GetParameters().Length < best.GetParameters().Length)
				{
					best = c;
				}
			}
			if (best == null)
			{
				return null;
			}
			ParameterInfo[] ps = best.GetParameters();
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				Type p = ps[i].ParameterType;
				args[i] = p == typeof(int) ? 8 : p == typeof(string) ? name : p.IsValueType ? Activator.CreateInstance(p) : null;
			}
			Object asset = (Object)best.Invoke(args);
			asset.name = name;
			return asset;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}

		internal static void ClearCache()
		{
			mPrefabs.Clear();
		}

		static string Find(string path)
		{
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir))
			{
				return null;
			}
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
				{
					return file;
				}
			}
			return null;
		}
	}
}
