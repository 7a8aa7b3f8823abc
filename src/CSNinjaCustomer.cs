/*
 * Drives the friend ninja that runs across the screen during a run. ShowOnScreen places it 300
 * units right of the camera, picks a run animation and, on the Yixin channel, the friend's profile
 * picture. Update then moves it left, makes it fall and spin once past TrFallPoint, and parks it
 * with WaitForNextShow when it leaves the view or the game ends. CSNinja reads isShowOnScreen and
 * calls DismissOnScreen when its skill catches this ninja. WaitForNextShow also recomputes
 * CSNinja.singleNinja.iFriendIndex from the weekly high scores.
 */
using System;
using UnityEngine;

public class CSNinjaCustomer : MonoBehaviour
{
    Transform myTrans = null;

    public SmoothMoves.BoneAnimation Anim_Customer;
    public bool isShowOnScreen = false;
    public Transform TrFallPoint;
    public CSReuseablePicture PSWeapon;
    public SpriteText STName;
    public Transform TrNinja;

    // for yixin
    public Transform TrHeadLogo;

    void Start()
    {
        myTrans = this.transform;
        // The weapon sprite is reparented to the animation's sword bone so it follows the swing,
        // with a fixed offset and a 350 degree tilt.
        PSWeapon.transform.parent = Anim_Customer.GetBoneTransform("sword");
        PSWeapon.transform.localPosition = new Vector3(-6f, -18f, 0f);
        PSWeapon.transform.localEulerAngles = new Vector3(0f, 0f, 350f);

        if (TrNinja == null)
        {
            // Without an assigned ninja, falls back to the CSNinja singleton, whose
            // TrLinesContainer ShowOnScreen uses as the parent.
            TrNinja = CSNinja.singleNinja.transform;
        }
    }

    void Update()
    {
        if (PublicHolder.Instance.GlobalData == null)
        {
            return;
        }
        if (PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)
        {
            // Parked positions use y = 200, so the y < 100 test limits movement to a ninja that
            // ShowOnScreen placed at y = -32.
            if (myTrans.position.y < 100)
            {
                // Moves left 50 units per adjusted second; once left of TrFallPoint it also drops
                // at 150 times flmoveRate and spins 100 degrees per second.
                myTrans.position -= new Vector3(CSNinja.adjustDeltaTime * 50f, 0f, 0f);

                if (myTrans.position.x < TrFallPoint.position.x)
                {
                    //掉  
                    myTrans.position -= new Vector3(0f, CSNinja.adjustDeltaTime * 150f * PublicHolder.Instance.GlobalData.flmoveRate, 0f);
                    myTrans.localEulerAngles += new Vector3(0f, 0f, CSNinja.adjustDeltaTime * 100f);
                }

                // Once it is 300 units left of the camera it is out of view and gets parked.
                if (myTrans.position.x < Camera.mainCamera.transform.position.x - 300)
                {
                    this.WaitForNextShow();
                }
            }
        }
        if (PublicHolder.Instance.GlobalData.theGameState == GameState.GameOver)
        {
            this.WaitForNextShow();
        }
    }
    private int iShowIndex = 0;//keep the index rather than the calculated number, to solve the role head issue.
    public void ShowOnScreen(int _idx)//need the index to judge whether the player has a friend ninja to show head
    {
        try
        {
            // The index is stored before the range check, so an out-of-range call still records it
            // but shows nothing.
            iShowIndex = _idx;
            if (_idx < 0 || _idx >= PublicHolder.Instance.GlobalData.ListAllCharacter.Count)
            {
                return;
            }

            if (!this.gameObject.activeInHierarchy)
            {
                this.gameObject.SetActive(true);
            }

            {
                TrHeadLogo.localScale = Vector3.one * 0.35f;
                this.transform.localEulerAngles = Vector3.zero;
                this.transform.parent = TrNinja.GetComponent<CSNinja>().TrLinesContainer;
                this.transform.position = new Vector3(Camera.mainCamera.transform.position.x + 300f, -32f, 0f);

                // Range with int bounds excludes the top value, so this is 0 or 1 and "escape"
                // plays half the time.
                int randomedNum = UnityEngine.Random.Range(0, 2);
                CSGlobalData.CharacterProperty character = PublicHolder.Instance.GlobalData.ListAllCharacter[_idx];

                if (randomedNum == 0)
                {
                    this.Anim_Customer.animation.Play("escape");
                }
                else if (character.ninja == NinjaName.XiaoShimei)
                {
                    this.Anim_Customer.animation.Play("run-girl");
                }
                else
                {
                    this.Anim_Customer.animation.Play("run");
                }
                this.isShowOnScreen = true;

                // yixin channel ninja header
                if (PublishChannelHandler.Singleton != null && PublishChannelHandler.Singleton.ChannelType == PublishChannelTypes.Channel_Yixin)
                {
                    if (character.SnType == 1 || character.SnType == 2)//立即玩有的好友为是易信或者新浪微博，其他只是微博好友没有头像
                    {
                        // A friend missing from InGameFriends leaves the head renderer as it was.
                        if (PublishChannelHandler.Singleton.InGameFriends != null && PublishChannelHandler.Singleton.InGameFriends.ContainsKey(character.SnID))//可能不存在此微博ID的即玩好友，角色变为玩家角色
                        {
                            if (PublishChannelHandler.Singleton.InGameFriends[character.SnID].IsGetIcon)//没有头像则无
                            {
                                if (PublishChannelHandler.Singleton.InGameFriends[character.SnID].ProfileTex != null)
                                {
                                    this.TrHeadLogo.renderer.enabled = true;
                                    this.TrHeadLogo.renderer.material.mainTexture = PublishChannelHandler.Singleton.InGameFriends[character.SnID].ProfileTex;
                                }
                                else
                                {
                                    this.TrHeadLogo.renderer.enabled = false;
                                }
                            }
                            else
                            {
                                this.TrHeadLogo.renderer.enabled = false;
                            }
                        }
                    }
                    else
                    {
                        // Characters of any other SN type get index -1 and a hidden, zero-scaled
                        // head.
                        iShowIndex = -1;
                        TrHeadLogo.localScale = Vector3.zero;
                        this.TrHeadLogo.renderer.enabled = false;
                    }
                }
                else//其他渠道不需要头像
                {
                    TrHeadLogo.localScale = Vector3.zero;
                    this.TrHeadLogo.renderer.enabled = false;
                }
            }
        }
        catch (Exception e)
        {
            // An exception during setup is printed and swallowed, leaving the ninja partly set up.
            print(" exception: on friend ninja show on screen " + e.Message);
        }
    }

    public void DismissOnScreen()
    {
        this.Anim_Customer.animation.Play("die1");
        this.isShowOnScreen = false;
    }


    public void WaitForNextShow()
    {
        // The reset runs only for an active ninja; calling it again after deactivation does
        // nothing and does not recompute the friend index.
        if (this.gameObject.activeSelf)
        {
            this.TrHeadLogo.renderer.enabled = false;
            this.TrHeadLogo.localScale = Vector3.zero;
            this.Anim_Customer.animation.Stop();
            this.isShowOnScreen = false;
            this.transform.parent = Camera.mainCamera.transform.parent;
            // y = 200 keeps Update from moving it until the next ShowOnScreen.
            this.transform.position = new Vector3(0f, 200f, 0f);
            this.STName.Text = string.Empty;

            this.gameObject.SetActive(false);

            //solve the friend user head icon issue
            bool isexist = false;
            // The loop keeps overwriting, so the last character whose weekly high score beats the
            // player's total wins: scores 500, 300, 100 against a total of 250 give index 1; no
            // higher score gives -1.
            for (int i = 0; i < PublicHolder.Instance.GlobalData.ListAllCharacter.Count; i++)
            {
                if (CSNinja.singleNinja.Score_Total < PublicHolder.Instance.GlobalData.ListAllCharacter[i].thisWeekHighScore)
                {
                    CSNinja.singleNinja.iFriendIndex = i;
                    isexist = true;
                }
            }
            if (!isexist)
            {
                CSNinja.singleNinja.iFriendIndex = -1;
            }
        }
    }
    private void DestroySelf()
    {

    }

    private void RemoveFromList()
    {

    }
}
