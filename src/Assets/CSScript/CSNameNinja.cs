/*
 * A nickname popup where the player types a name on the touch keyboard, capped at 10 width units
 * (ASCII counts 1, other characters 2), and sends it to the server. ClickNameInputField slides the
 * panel up and then opens the keyboard; Update mirrors and truncates the typed text every frame
 * and slides the panel back when the keyboard closes. ClickNameBoardOK validates the name and, if
 * the heartbeat fails, waits for the network status event before OnClickNameBoardOK sends
 * SetNickname; OnSetNickname acts on the result code. Every network handler is removed before
 * being added so only one subscription exists, and OnDestroy removes them all.
 */
using UnityEngine;
using DataFormat;

public class CSNameNinja : MonoBehaviour
{
    public Vector3 vPosOnCamera;
    private string ninjaName = string.Empty;
    private TouchScreenKeyboard keyBoard;
    public SpriteText STUserName;
    private bool isKeyBoard;
    private int iPreMaxLength;
    /// <summary>
    /// When true, the popup starts with an empty name, rejects an unchanged name, and on success
    /// updates the bank and rename cost instead of moving on to loading.
    /// </summary>
    public bool isReNameNinja;

    public CSSetting csSetting;
    public Transform TrCloseBtn;

    void Start()
    {
        if(!isReNameNinja)
            ninjaName = PublishChannelHandler.Singleton.PlayerInfo.Name;
        else
            ninjaName = string.Empty;

        try
        {
            // Cuts an existing name down to the width limit; an exception is only logged so the
            // popup still appears.
            if (!string.IsNullOrEmpty(ninjaName.Trim()))
            {
                ninjaName = ninjaName.Substring(0, StringTrueLength(ninjaName, true));
            }
        }
        catch (System.Exception e)
        {
            print(" name ninja " + e.Message);
        }
         
        // Parented to the main camera at a fixed local offset so the popup follows the view.
        this.transform.parent = Camera.mainCamera.transform;
        this.transform.localPosition = vPosOnCamera;
        STUserName.Text = ninjaName;
    }

    void Update()
    {
        if (isKeyBoard)
        {
            if (keyBoard != null)
            {
                // Trimming here means leading or trailing spaces never reach the name.
                ninjaName = keyBoard.text.Trim();                
            }

            // Truncating every frame keeps the label within the limit while the user keeps typing.
            ninjaName = ninjaName.Substring(0, StringTrueLength(ninjaName, true));            
            STUserName.Text = ninjaName;

            // Once the keyboard is gone, done or inactive, input mode ends and the panel springs
            // back to y 0; clearing keyBoard is also what lets ClickNameBoardOK proceed.
            if (keyBoard == null || keyBoard.done || !keyBoard.active)
            {
                keyBoard = null;
                isKeyBoard = false;
                iTween.Stop(this.gameObject);
                iTween.MoveTo(this.gameObject, iTween.Hash("y", 0, "time", 0.5f, "islocal", true,
                                                                    "easetype", iTween.EaseType.spring));
            }
        }
    }

    /// <summary>
    /// Counts characters with code 0 to 127 as 1 and others as 2. With isAdjustLength it returns
    /// how many characters fit in 10 units: the index of the first character that pushes the total
    /// past 10, or the full length. Example: 12 ASCII letters pass 10 at i = 10, so 10 are kept; 6
    /// non-ASCII characters reach 12 at i = 5, so 5 are kept. Without the flag it returns the total
    /// width.
    /// </summary>
    private int StringTrueLength(string _name, bool isAdjustLength = false)
    {
        int iLength = 0;
        int iTemp = _name.Length;
        string sTemp = string.Empty;
        int iTempE;
        for (int i = 0; i < iTemp; i++)
        {
            sTemp = _name.Substring(i, 1);
            iTempE = System.Convert.ToChar(sTemp);
            if (iTempE < 0 || iTempE > 127)
            {
                iLength += 2;
            }
            else
            {
                iLength ++;
            }

            if (iLength > 10 && isAdjustLength)
            {
                return i;
            }
        }

        if (isAdjustLength && iLength <= 10)
        {
            return _name.Length ;
        }
        
        return iLength;
    }

    void ClickNameInputField()
    {
        // Ignores clicks while the shared button manager reports buttons disabled, then disables
        // them itself before acting.
        if (CSBtnManager.singleBtnManager.isBtnNotWork)
            return;

        CSBtnManager.singleBtnManager.DisableBtn(1);
        
        if (!isKeyBoard)
        {
            iTween.Stop(this.gameObject);
            // Moves the panel up 40 units, and iTween's oncomplete calls ShowKeyBoard on this
            // object by name, so the keyboard opens only after the move.
            iTween.MoveTo(this.gameObject, iTween.Hash("y", 40, "time", 0.3f, "islocal", true,
                                                                "easetype", iTween.EaseType.spring,
                                                               "oncomplete", "ShowKeyBoard",
                                                               "oncompletetarget", this.gameObject));
        }
    }

    private void ShowKeyBoard()
    {       
        // The keyboard opens empty and is then seeded with the current name so the user edits it.
        keyBoard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.NamePhonePad);
        keyBoard.text = ninjaName;
        isKeyBoard = true;
    }

    void ClickNameBoardOK()
    {
        // Blank names show hint StrWordsInNameNinja[0]; a press while the keyboard is still open
        // returns silently.
        if (string.IsNullOrEmpty(ninjaName) || ninjaName.Trim().Equals(string.Empty) || keyBoard != null)
        {
            if (string.IsNullOrEmpty(ninjaName) || ninjaName.Trim().Equals(string.Empty))
            {
                CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNameNinja[0], 2);
            }
            return;
        }   

        if(CSBtnManager.singleBtnManager.isBtnNotWork || (isReNameNinja && ninjaName == PublicHolder.Instance.GlobalData.myNickName))
            return;

        CSBtnManager.singleBtnManager.DisableBtn(5); 
                
        // Stored globally before the request because OnClickNameBoardOK reads the name from there.
        PublicHolder.Instance.GlobalData.myNickName = ninjaName.Trim();
        // With no heartbeat, the popup subscribes to NetStatusChangedEvent and calls
        // EnableServer(false); the event later runs OnClickNameBoardOK with the outcome, which is
        // otherwise called directly with true.
        if (!PublicHolder.Instance.GlobalData.client.HeartBeat())
        {            
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickNameBoardOK;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnClickNameBoardOK;
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
            PublicHolder.Instance.GlobalData.EnableServer(false);
            
        }
        else
        {
            OnClickNameBoardOK(true);
        }
    }

    void OnClickNameBoardOK(bool isSuccess)
    {
        // Runs for both the direct call and the status event, so it hides the wait circle and
        // unhooks itself first; on failure nothing more happens.
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickNameBoardOK;
        if (isSuccess)
        {
            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;            
            PublicHolder.Instance.NetworkCallback.Callback_SetNickname_Event -= OnSetNickname;
            PublicHolder.Instance.NetworkCallback.Callback_SetNickname_Event += OnSetNickname;            
            PublicHolder.Instance.GlobalData.client.SetNickname(PublicHolder.Instance.GlobalData.myId,
                                                                PublicHolder.Instance.GlobalData.myNickName, true);            
        }
    }

    void OnSetNickname(bool isSuccess, Table tab)
    {
        print("on set nick name back ");
        
        // The button lock is cleared on every reply, so buttons work again even when the request
        // fails.
        CSBtnManager.singleBtnManager.isBtnNotWork = false;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
        PublicHolder.Instance.NetworkCallback.Callback_SetNickname_Event -= OnSetNickname;
        // The result code is the first cell of the first row; text that does not parse is treated
        // as -1.
        if (isSuccess && tab != null && tab.Value.Count > 0)
        {
            int _changeResult = 0;
            if (!int.TryParse(tab.Value[0][0], out _changeResult))
                _changeResult = -1;           

            print(" on set nick name " + _changeResult);
            switch (_changeResult)
            {
                // Code 0: the set-name count goes up; a first naming closes the popup and shows
                // loading, while a rename shows message [1], resets the rename cost and updates
                // the bank from cells 2 and 1.
                case 0:
                    PublicHolder.Instance.GlobalData.iSetNickNameCount ++;
                    if (!isReNameNinja)
                    {
                        
                        Destroy(this.gameObject);
                        CSNinja.singleNinja.ShowLoadingPopUp();
                    }
                    else
                    {
                        CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNameNinja[1], 2);
                        if(csSetting != null)
                            csSetting.ResetChangeNinjaCost();
                        PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1], true);
                        Destroy(this.gameObject);
                    }
                    break;
                // Code -1: the name is cleared and message [2] shown, and the popup stays open for
                // another try.
                case -1:
                    ninjaName = string.Empty;
                    STUserName.Text = string.Empty;                    
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNameNinja[2], 4);
                    break;
                // Code -2: message [3] is shown, the bank is updated from the reply and the popup
                // closes; other codes only clear the lock.
                case -2:                    
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInNameNinja[3], 4);
				    PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2], tab.Value[0][1], true);
				    Destroy(this.gameObject);
                    break;
            }
        }
        else
        {
            print(" on set nick name fail : "); 
        }
    }	

    void ClickNameNinja()
    {      
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Unhooks both handlers so a late reply cannot call into a destroyed popup.
    /// </summary>
    void OnDestroy()
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnClickNameBoardOK;
        PublicHolder.Instance.NetworkCallback.Callback_SetNickname_Event -= OnSetNickname;
    }
}
