// The project's number label (scores, levels, prices): an EZ GUI label whose digits are sprite cells under it, written from its callers.
using UnityEngine;

public class CCNumericSprite : SpriteText
{
	/// <summary>True when the sprite is one of this label's digit cells (a sprite under it); CCListItem asks this.</summary>
	public bool IsContains(SpriteRoot cell)
	{
		if (cell == null || cell.transform == transform)
		{
			return false;
		}
		return cell.transform.IsChildOf(transform);
	}
}
