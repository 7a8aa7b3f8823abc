/*
 * Shows or hides an alert by passing white target colours at full or zero alpha, with a duration,
 * to PackedColor.Begin for the sprite and SpriteTextColor.Begin for the text.
 */
using UnityEngine;

public class BanAlert : MonoBehaviour
{

    public PackedSprite sprite;
    public SpriteText text;
    public bool isVisible = true;

    public void EnableVisible(float time = 0.5f)
    {
        if (!isVisible)
        {
            // isVisible flips as soon as the change is requested, so a repeated call with the same
            // intent does nothing.
            isVisible = !isVisible;
            PackedColor.Begin(sprite.gameObject, new Color(1.0f, 1.0f, 1.0f, 1.0f), time);
            SpriteTextColor.Begin(text.gameObject, new Color(1.0f, 1.0f, 1.0f, 1.0f), time);
        }
    }

    public void DisableVisible(float time = 0.5f)
    {
        if (isVisible)
        {
            isVisible = !isVisible;
            PackedColor.Begin(sprite.gameObject, new Color(1.0f, 1.0f, 1.0f, 0.0f), time);
            SpriteTextColor.Begin(text.gameObject, new Color(1.0f, 1.0f, 1.0f, 0.0f), time);
        }
    }
}
