/*
 * Begin adds a component that waits delayTime seconds, blends a PackedSprite's color from its
 * current value to toColor over during seconds, and then removes itself.
 */
using System.Collections;
using UnityEngine;

// ColorTo 的效果类似于 UITweener，
// 但与其不同，ColorTo 仅仅将颜色缓慢的过渡，
// 而并不能实现渐入渐出的效果。
public class BanPackedSpriteColorTo : MonoBehaviour
{
    public PackedSprite sprite;
    public float delayTime;
    public Color toColor;
    public float during;
    
    private float startTime;    
    public static BanPackedSpriteColorTo Begin(GameObject target, float during, Color toColor, float delayTime = 0)
    {
        BanPackedSpriteColorTo bpsct = target.AddComponent<BanPackedSpriteColorTo>();
        bpsct.sprite = bpsct.GetComponent<PackedSprite>();
        bpsct.delayTime = delayTime;
        bpsct.toColor = toColor;
        bpsct.during = during;        
        return bpsct;
    }     

    IEnumerator Start()
    {
        yield return new WaitForSeconds(delayTime);
        startTime = Time.time;
        
        // The start color is read after the delay, so changes made during the wait become the
        // starting point.
        Color fromColor = sprite.color;        
        while(true)
        {
            // Progress is clamped at 1; with during = 2, one second in gives a halfway blend.
            float process = (Time.time - startTime)/during;
            if(process > 1)
                process = 1;
            
            Color curColor = Color.Lerp(fromColor, toColor, process);
            sprite.SetColor(curColor);
            yield return null;

            if(process == 1)
                Destroy(this);
        }                
    }       
}
