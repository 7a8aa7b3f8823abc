/*
 * Shows a reward preview panel attached to the main camera. It hides four icon slots, their counts
 * and a fifth label, then fills one slot per dictionary entry and writes the amount into the fifth
 * label.
 */
using UnityEngine;
using System.Collections.Generic;

public class RShowForAppCheck : MonoBehaviour {

    public CSReuseablePicture[] ItemAnima;
    public SpriteText[] ItemNum;
    public GameObject MainFrame;

    // Use this for initialization
    void Start () {
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = new Vector3(-14, -1, 127);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ClickCancel()
    {
        gameObject.SetActive(false);
    }


    public void ShowWhatWillReward(Dictionary<int, int> _dic,int rmb)
    {
        for (int i = 0; i < 4; ++i)
        {
            ItemAnima[i].gameObject.SetActive(false);
            ItemNum[i].gameObject.SetActive(false);
        }
        ItemNum[4].gameObject.SetActive(false);

        int j = 0;
        // Slots fill in dictionary enumeration order; with two entries only slots 0 and 1 reappear
        // and the rest stay hidden.
        foreach (var theD in _dic)
        {
            ItemAnima[j].DoAnim(theD.Key);
            ItemNum[j].Text = "x"+theD.Value.ToString();
            ItemAnima[j].gameObject.SetActive(true);
            ItemNum[j].gameObject.SetActive(true);
            j+= 1;
        }


        ItemNum[4].Text = rmb.ToString();
        ItemNum[4].gameObject.SetActive(true);
    }
}
