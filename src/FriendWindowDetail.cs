/*
 * A list item that fills in a friend's ninja head, name and level plus their weapon picture, level
 * and stars from the data bound to it, and skips repeated refreshes for the same data.
 */
using UnityEngine;

public class FriendWindowDetail : CCListItem {

    public CSReuseablePicture NinjaHead;
    public CSReuseablePicture NinjaName;
	public SpriteText NinjaLv;

	public BanResourceTexture WeaponPic;
	public SpriteText WeaponLv;
	public Transform[] TrPSStars;

	protected CSGlobalData.FriendDetail mLastData;

	void Start () 
	{

	}

	public override void RefeshItemContent() 
	{
        UpdateView();
	}

	public void UpdateView()
	{
		CSGlobalData.FriendDetail friendDetail = mDataHold as CSGlobalData.FriendDetail;

		// A refresh returns early for null data or for the same object shown last time, so an
		// unchanged row is not reloaded.
		if (friendDetail == null || (mLastData == friendDetail && mLastData != null) )
			return ;

		mLastData = friendDetail;

        // Data with a NinjaIndex above 6 is still recorded as the last data, but the view is left
        // unchanged.
        if (friendDetail.NinjaIndex <= 6)
        {
            this.NinjaHead.DoAnim(friendDetail.Suffix, false);

            this.NinjaName.DoAnim(friendDetail.Suffix, false);

            this.NinjaLv.Text = "Lv " + friendDetail.NinjaLv.ToString();

            this.WeaponPic.Load(PublicHolder.Instance.GlobalData.GetWeaponPicByID((int)friendDetail.WeaponId));
            this.WeaponLv.Text = "Lv " + friendDetail.WeaponLv.ToString();
            // Five stars are always set; for example, WeaponStar 3 shows stars 0–2 and hides 3–4,
            // so TrPSStars needs at least five entries.
            for (int i = 0; i <= 4; i++)
            {
                if (i < friendDetail.WeaponStar)
                {
                    TrPSStars[i].localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    TrPSStars[i].localScale = new Vector3(0, 0, 0);
                }
            }
        }
	}
}
