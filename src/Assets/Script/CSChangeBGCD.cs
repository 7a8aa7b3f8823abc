/*
 * Shows a progress bar for the distance left before the background changes. StartCountDown plays
 * the scene animations, records the current distance as the baseline, and slides the panel in. Its
 * tween's completion calls BeginCountDown, which lets Update advance the bar. Progress only moves
 * while the game state is Gaming and the ninja is not dying. Reaching the target changes the
 * background, plays the horn animations, and after 1.5 seconds slides the panel out and destroys
 * it.
 */
using UnityEngine;


public class CSChangeBGCD : MonoBehaviour
{

    public PackedSprite PSSceneName, PSSceneBoard;

    public Transform TrProgress;

    public float flFixDis;
    float fCurRate;
    public float fDistance;
    public bool isCountDown;

    public float flStartX, flDis;

    public Transform TrHornAnim;

    void Update()
    {

        if (PublicHolder.Instance.GlobalData == null)
            return;
        if (isCountDown && PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming && !CSNinja.singleNinja.isDying)
        {

            // Example: baseline 200 and fDistance 300 with the ninja at 350 gives 0.5, so the
            // texture offset is 0.5 and the bar sits at flStartX + flDis * 0.5.
            fCurRate = (CSNinja.singleNinja.flDistance - flFixDis) / fDistance;

            if (fCurRate >= 1)
            {

                fCurRate = 1;
                // Clearing the flag makes ChangeBG and the closing animations run only once.
                isCountDown = false;
                CSNinja.singleNinja.ChangeBG();

            

                animation.Play("Anim_HornCountDown");
                TrHornAnim.animation.Play();
                Invoke("HideChangeBGCountDown", 1.5f);
            }

            TrProgress.renderer.material.mainTextureOffset = new Vector2(1 - fCurRate, 0);
            TrProgress.localPosition = new Vector3(flStartX + flDis * fCurRate, TrProgress.localPosition.y, TrProgress.localPosition.z);

        }
    }

    public void StartCountDown( float distance ,int _idragon) {
        PSSceneName.DoAnim(_idragon);
        PSSceneBoard.DoAnim(_idragon);

        // Progress is measured from the distance at the moment of the call, not from zero.
        flFixDis = CSNinja.singleNinja.flDistance;
        fDistance = distance;

        TrProgress.localPosition = new Vector3(flStartX, TrProgress.localPosition.y, TrProgress.localPosition.z);

        iTween.MoveTo(gameObject, iTween.Hash("y", 98f, "time", .5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack,
                                          "oncomplete", "BeginCountDown", "oncompletetarget", gameObject));
        // This is the offset Update produces at a rate of 0, so the bar starts empty.
        TrProgress.renderer.material.mainTextureOffset = new Vector2(1, 0);
    }


    void BeginCountDown() {
        
        isCountDown = true;
    }


    public void HideChangeBGCountDown() {

        iTween.MoveTo(gameObject, iTween.Hash("y", 160, "time", .5f, "islocal", true,
                                      "oncomplete", "DestroySelf", "oncompletetarget", gameObject));
    }

    void DestroySelf() {
        Destroy(gameObject);
    }

}
