/*
 * Shows the choice between classic and speed ("wind") battle modes; a choice stores the mode in
 * global data, moves the menu to battle setup and closes the panel. Speed mode is gated: below a
 * total best score of 500000 the unlock popup opens, and on the first entry after unlocking the
 * ObjOpenSpeedMode popup opens. Each of these popups closes the panel without starting the mode.
 */
using UnityEngine;
using DataFormat;
using System.Text;
using ClientProvider;

public class CSNinjaWarsChoose : MonoBehaviour {
    public Vector3 vPosOnCamera;

    public SpriteText ClassNum;
    public SpriteText WindNum;

    public GameObject ObjUnlockSpeedMode;
    public GameObject ObjOpenSpeedMode;

    void Start() {
        this.transform.parent = Camera.mainCamera.transform;
        this.transform.localPosition = this.vPosOnCamera;



    }

    void Update() {

    }

    void ClickClassicMode() {

        // Ignores clicks while the shared buttons are disabled, then disables them for 0.5s so a
        // double tap does not start twice.
        if (CSBtnManager.singleBtnManager.isBtnNotWork) {
            return;
        }
        CSBtnManager.singleBtnManager.DisableBtn(0.5f);

        PublicHolder.Instance.GlobalData.isSpeedMode = false;
        PublicHolder.Instance.GlobalData.theGameMode = GameMode.Battle;
        CSBtnManager.singleBtnManager.ShowMenu2Items();
        CSNinja.singleNinja.InitGameBG(13);
        CSBtnManager.singleBtnManager.hideNinjaWarInterface();
        CSBtnManager.singleBtnManager.hideNinjaWarEntry();
        if (gameObject != null) {
            Destroy(gameObject);
        }
    }
    void ClickWindMode() {
        if (CSBtnManager.singleBtnManager.isBtnNotWork) {
            return;
        }

        // This path and the first-entry path open a popup without calling DisableBtn.
        if (!CheckIfUnlockSpeedMode()) {
            CSDataTool.Instance.SetString("isSpeedModeOpen", "1");
            Instantiate(ObjUnlockSpeedMode);

            if (gameObject != null) {
                Destroy(gameObject);
            }
            return;
        }

        // The stored flag reads "0" until the first entry, so only the next click starts speed
        // mode.
        if (CSDataTool.Instance.GetString("isEnterSpeedMode", "0") == "0") {
            CSDataTool.Instance.SetString("isEnterSpeedMode", "1");
            CSDataTool.Instance.SetString("isSpeedModeOpen", "1");
            Instantiate(ObjOpenSpeedMode);

            if (gameObject != null) {
                Destroy(gameObject);
            }
            return;
        }

        CSBtnManager.singleBtnManager.DisableBtn(0.5f);

        PublicHolder.Instance.GlobalData.isSpeedMode = true;
        PublicHolder.Instance.GlobalData.theGameMode = GameMode.Battle;
        CSBtnManager.singleBtnManager.ShowMenu2Items();
        CSNinja.singleNinja.InitGameBG(13);
        CSBtnManager.singleBtnManager.hideNinjaWarInterface();
        CSBtnManager.singleBtnManager.hideNinjaWarEntry();
        if (gameObject != null) {
            Destroy(gameObject);
        }
    }
    void ClickCloseNinjaWarChoose() {
        if (gameObject != null) {
            Destroy(gameObject);
        }


    }

    public void SetPlayNum(int _classnum, int _windnum)
    {
        ClassNum.Text = _classnum.ToString();
        WindNum.Text = _windnum.ToString();
    }

    bool CheckIfUnlockSpeedMode() {
        // The check is inclusive: 500000 unlocks speed mode and 499999 does not.
        return PublicHolder.Instance.GlobalData.totalBestScore >= 500000;
    }
}
