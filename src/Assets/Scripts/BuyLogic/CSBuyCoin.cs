/*
 * Shows a purchase prompt that stays fixed in front of the main camera, with its sprite animation
 * and description text picked by one index. It also handles the prompt's buttons. Closing it
 * restarts the continue board's countdown when the ninja is paused for a continue. The buy buttons
 * pass control to the button manager's purchase or fish-gift views. Every click handler ends by
 * destroying the prompt's own game object.
 */
using UnityEngine;

public class CSBuyCoin : MonoBehaviour
{
    public Vector3 vPosOnCamera;
    private int iShowIndex;
    public PackedSprite PSBuyCoin;
    public SpriteText STBuyDes;
    public GameObject ObjBuyFish;
    private GameObject TheBuyFish;

    void Start()
    {
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = vPosOnCamera;
    }

    void Update()
    {

    }
    public void ShowBuyCoin(int ilogo)
    {
        // The index is stored so that ClickBuyDialog can open the purchase view on the same tab
        // this prompt was shown for.
        iShowIndex = ilogo;

        PSBuyCoin.DoAnim(ilogo);
        STBuyDes.Text = PublicHolder.Instance.WordsInNinja.StrWordsInBuyCoin[ilogo];
    }

    void ClickCloseBuyCoin()
    {
        if (CSNinja.singleNinja.isContinuePause)
        {
            if (CSNinja.singleNinja.theContinueBoard != null)
            {
                CSNinja.singleNinja.theContinueBoard.GetComponent<CSContinueNinjaLogic>().StartCountDown(10);
                CSNinja.singleNinja.theContinueBoard.transform.localPosition = new Vector3(CSNinja.singleNinja.theContinueBoard.transform.localPosition.x,
                    CSNinja.singleNinja.theContinueBoard.transform.localPosition.y, 120f);
            }
            CSNinja.singleNinja.isContinueForCoin = false;
        }
        Destroy(gameObject);
    }

    void ClickCloseBuyFish()
    {
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }

    void ClickBuyDialog()
    {
        CSBtnManager.singleBtnManager.ShowPurchaseView(iShowIndex);
        Destroy(gameObject);
    }

    void ClickBuyFishDialog()
    {
        CSBtnManager.singleBtnManager.ShowBuyFishGift();
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }
}
