/*
 * Drives the skill-name sprites: InitialSkillName hides and doubles them and then moves the first
 * into place, and ShowSkillName switches them to one animation.
 */
using UnityEngine;

public class CSSkillNameControl : MonoBehaviour
{
	public Transform[] TrSkillName;
	
	
	public void InitialSkillName ()
	{
		for (int i = 0; i < TrSkillName.Length; i++) 
		{
			iTween.ColorTo(TrSkillName[i].gameObject, iTween.Hash("a",0,"time",0.01f));
			TrSkillName[i].localScale = Vector3.one * 2;
		}
		// After 0.05 seconds the first sprite is set to local position (-6, 57, 0).
		Invoke("MoveSkillNameToRightPlace",0.05f);
	}
	
	void MoveSkillNameToRightPlace ()
	{
		TrSkillName[0].localPosition = new Vector3(-6f,57f,0f);
	}
	
	public void ShowSkillName (int iIndex)
	{
		// Needs at least four entries in TrSkillName, each with a PackedSprite.
		for(int i = 0; i < 4; i++)
		{
			TrSkillName[i].GetComponent<PackedSprite>().DoAnim(iIndex);
		}
	}
	
}
