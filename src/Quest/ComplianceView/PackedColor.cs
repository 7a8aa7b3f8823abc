/*
 * Begin replaces any fade already running on the object with a new one. Update then blends from
 * the sprite's colour at the time of Begin to the target and destroys itself when done.
 */
using UnityEngine;

// fades a PackedSprite's colour, as SpriteTextColor does for a SpriteText
public class PackedColor : MonoBehaviour
{
    public PackedSprite sprite;

    public float duringTime;

    public Color colorFrom;
    public Color colorTo;

    private float passedTime = 0f;

    public static PackedColor Begin(GameObject go, Color to, float duringTime)
    {
        PackedColor pc = go.GetComponent<PackedColor>();

        if (pc != null)
            Destroy(pc);

        // A zero or negative duration sets the colour at once and returns null.
        if (duringTime > 0f)
        {
            pc = go.AddComponent<PackedColor>();
            pc.sprite = go.GetComponent<PackedSprite>();
            pc.duringTime = duringTime;
            pc.colorTo = to;
            pc.colorFrom = pc.sprite.color;

            return pc;
        }
        else
        {
            go.GetComponent<PackedSprite>().SetColor(to);
            return null;
        }
    }

    void Update()
    {
        passedTime += Time.deltaTime;

        float process = passedTime / duringTime;

        // For example, 0.25s into a 0.5s fade gives process 0.5 and the halfway colour.
        if (process >= 1f)
        {
            sprite.SetColor(colorTo);
            Destroy(this);
        }
        else
        {
            sprite.SetColor(Color.Lerp(colorFrom, colorTo, process));
        }
    }
}
