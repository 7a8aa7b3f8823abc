// Stand-in for the EZ GUI / SpriteManager 2 sprites and labels: texts, colours and animation numbers as plain state; nothing is drawn.
using UnityEngine;

/// <summary>A clipping rectangle (kept as given; nothing is clipped).</summary>
public struct Rect3D
{
	Rect mRect;

	public Rect3D(Rect r)
	{
		mRect = r;
	}
}

/// <summary>A sprite animation as set in the inspector (only its name is kept).</summary>
public class TextureAnim
{
	public string name;
}

public class SpriteRoot : MonoBehaviour
{
	public Color color = Color.white;
	protected Rect3D clippingRect;

	public virtual Rect3D ClippingRect
	{
		get { return clippingRect; }
		set { clippingRect = value; }
	}

	public virtual void Unclip()
	{
	}

	public virtual void SetColor(Color c)
	{
		color = c;
	}

	public virtual void CalcSize()
	{
	}
}

public class AutoSpriteBase : SpriteRoot
{
	public int defaultAnim;
	protected int curAnimIndex = -1;
	protected string curAnimName;

	public virtual void DoAnim(int index)
	{
		curAnimIndex = index;
		curAnimName = null;
	}

	public void PlayAnim(int index)
	{
		DoAnim(index);
	}
}

public class PackedSprite : AutoSpriteBase
{
	public TextureAnim[] textureAnimations = new TextureAnim[0];
}

public class SpriteText : MonoBehaviour
{
	/// <summary>The label's text (the inspector value; the host prints it).</summary>
	public string text = "";
	public Color color = Color.white;
	public SpriteRoot Parent { get; set; }
	public float FontSize;
	protected Rect3D clippingRect;

	public string Text
	{
		get { return text; }
		set { text = value == null ? "" : value; }
	}

	public Color FontColor
	{
		get { return color; }
		set { color = value; }
	}

	public Rect3D ClippingRect
	{
		get { return clippingRect; }
		set { clippingRect = value; }
	}

	public void Unclip()
	{
	}
}
