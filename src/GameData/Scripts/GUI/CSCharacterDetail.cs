/*
 * Fills a ninja detail dialog: it selects the ninja in the shared handler, then shows the picture
 * for the given skin, the handler's property icon, the passed description and the skill text. When
 * the handler returns no skill text, sNoSkillDes is used instead. Closing destroys the dialog.
 */
using UnityEngine;

public class CSCharacterDetail : MonoBehaviour
{
	public CSReuseablePicture PSCharacter;
	public SpriteText STNinjaDescribe;
	public SpriteText STNinjaSkill;
	public string sNoSkillDes;
	public PackedSprite PSNinjaProperty;
	public void ShowNinjaDetails(int _ninja,int _skin,string _describe)
	{
		PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)_ninja);
		PSCharacter.DoAnim(_ninja+"_"+_skin);
		PSNinjaProperty.DoAnim((int)PublicHolder.Instance.GlobalData.ninjaHandler.Property);

		STNinjaDescribe.Text=_describe;
		string strSkiill=PublicHolder.Instance.GlobalData.ninjaHandler.GetSkillDescribeOnMenu(_skin,true,true);
		if(string.IsNullOrEmpty(strSkiill))
		{
			strSkiill=sNoSkillDes;
		}
		STNinjaSkill.Text=strSkiill;
	}
	void ClickCloseDialog()
	{
		Destroy(gameObject);
	}
}
