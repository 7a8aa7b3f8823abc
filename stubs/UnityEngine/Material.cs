// Stand-in for UnityEngine.Material and Shader: the values the scripts set and read back; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>A shader of that name (there is no shader library: every name is found).</summary>
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}

		public static void SetGlobalFloat(string propertyName, float value)
		{
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();

		public Shader shader { get; set; }

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTextureOffset = source.mainTextureOffset;
			foreach (KeyValuePair<string, Color> pair in source.mColors)
			{
				mColors[pair.Key] = pair.Value;
			}
			foreach (KeyValuePair<string, Texture> pair in source.mTextures)
			{
				mTextures[pair.Key] = pair.Value;
			}
		}

		/// <summary>The "_Color" property; white until set.</summary>
		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		/// <summary>The "_MainTex" property.</summary>
		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset { get; set; }

		public void SetFloat(string propertyName, float value)
		{
		}

		public void SetColor(string propertyName, Color color)
		{
			mColors[propertyName] = color;
		}

		Color GetColor(string propertyName)
		{
			Color color;
			return mColors.TryGetValue(propertyName, out color) ? color : new Color(1f, 1f, 1f, 1f);
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			mTextures[propertyName] = texture;
		}

		Texture GetTexture(string propertyName)
		{
			Texture texture;
			return mTextures.TryGetValue(propertyName, out texture) ? texture : null;
		}
	}
}
