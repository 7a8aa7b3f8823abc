/*
 * Slides a status panel into view shortly after it is enabled, fills it with the in-use ninja's
 * name picture, level and bonus percentages, then slides it back and deactivates it. OnEnable
 * schedules ShowCharacterStatus 0.1 seconds later. That method queues two iTween moves, and the
 * second move's oncomplete calls HideCharacterStatue. OnDisable stops the tweens and resets local
 * x to 150, so the next enable starts from the same place. In tutorial mode nothing is shown.
 */
using UnityEngine;

public class CSCharacterData : MonoBehaviour
{
	public CSReuseablePicture PSNinjaName;
	public CCNumericSprite CCNinjaLv;
	public SpriteText STCoinAdd;
	public SpriteText STScoreAdd;
	public SpriteText STKillRate;
	
	public void ShowCharacterStatus()
	{
		if(PublicHolder.Instance.GlobalData.theGameMode==GameMode.Tutorial)
		{
			return;
		}
		// Stopping running tweens first keeps a repeated call from stacking moves. The panel is
		// then reset to local x 150 before moving to 0 over one second.
		iTween.Stop( gameObject );
		transform.localPosition=new Vector3(150,transform.localPosition.y,transform.localPosition.z);
		iTween.MoveTo(gameObject,iTween.Hash("x",0,"time",1f,"islocal",true,"easetype",iTween.EaseType.easeInBack));
		// The return move has a 3-second delay counted from this call. With the 1-second inbound
		// move, the panel rests at x 0 for about 2 seconds before easing back to 150.
		iTween.MoveTo(gameObject,iTween.Hash("x",150,"time",1f,"delay",3f,"islocal",true,
			"easetype",iTween.EaseType.easeOutBack,"oncomplete","HideCharacterStatue","oncompletetarget",gameObject));
		if(PSNinjaName!=null)
		{
			PSNinjaName.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix);
		}
		if(CCNinjaLv!=null)
		{
			CCNinjaLv.Text=PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel.ToString();
		}
		int iWeaponAddScore=0;//ALREADY HAS BEEN MUTIPLIED BY 100
		int iCritOdd=0;//ALREADY HAS BEEN MUTIPLIED BY 100
		// Index 1 adds 5 and index 2 adds 10 to the score bonus, and index 3 adds 20 to the kill
		// rate. Any other value adds nothing.
		if(PublicHolder.Instance.GlobalData.iFanTuanIndex==1)
		{
			iWeaponAddScore=5;//AS SAME ABOVE
		}
		else if(PublicHolder.Instance.GlobalData.iFanTuanIndex==2)
		{
			iWeaponAddScore=10;
		}
		else if(PublicHolder.Instance.GlobalData.iFanTuanIndex==3)
		{
			iCritOdd+=20;
		}
		if(STCoinAdd!=null)
		{
			STCoinAdd.Text="+"+(PublicHolder.Instance.GlobalData.ninjaInUse.GetLevelCoinAdd()+PublicHolder.Instance.GlobalData.Title.GetLevelAdd() ).ToString() +"%";
		}
		if(STScoreAdd!=null)
		{
			// For example, a level score add of 10, a title add of 5, a weapon scoreAdd of 3 and
			// index 2 show "+28%".
			STScoreAdd.Text="+"+(PublicHolder.Instance.GlobalData.ninjaInUse.GetLevelScoreAdd()
				+PublicHolder.Instance.GlobalData.Title.GetLevelAdd()
				+PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.scoreAdd+iWeaponAddScore).ToString()+"%";
		}
		if(STKillRate!=null)
		{
			// critOdds is cast to int before the index bonus is added, so any fraction is dropped.
			STKillRate.Text="+"+((int)PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.critOdds+iCritOdd).ToString()+"%";
		}
	}
	void HideCharacterStatue()
	{
		gameObject.SetActive( false );
	}
	
	void OnEnable()
	{
		Invoke("ShowCharacterStatus",0.1f);
	}
	
	void OnDisable()
	{
		iTween.Stop( gameObject );
		transform.localPosition=new Vector3(150,transform.localPosition.y,transform.localPosition.z);
	}
}
