// Stand-in for UnityEngine.Resources and TextAsset: Resources.Load reads the files of src/Resources,
// copied beside the program as Resources/ (Unity drops the extension from the path).
using System;
using System.IO;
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

		public static Object Load(string path)
		{
			string file = Find(path);
			if (file == null)
			{
				return null;
			}
			TextAsset asset = new TextAsset(File.ReadAllBytes(file));
			asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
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
