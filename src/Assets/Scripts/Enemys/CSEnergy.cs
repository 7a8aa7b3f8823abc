/*
 * Every 30 frames it advances energy recovery, shows the recovery countdown, and shows one icon
 * per energy point.
 */
using UnityEngine;

public class CSEnergy : MonoBehaviour {
	
	public Transform[] TrEnergy;
	public Transform TrText;
	SpriteText LeftTime;
	
	// Use this for initialization
	void Start () {
		if(TrText != null)
		{
			LeftTime = TrText.GetComponent<SpriteText>();
		}

		if(TrEnergy.Length > PublicHolder.Instance.GlobalData.Energy.MaxEnergy)
		{
			Debug.LogWarning("TrEnergy.Length > PublicHolder.Instance.GlobalData.Energy.MaxEnergy");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.frameCount % 30 == 0) {
			PublicHolder.Instance.GlobalData.Energy.CheckRecovery();
			
			if(LeftTime != null)
			{
				string temp = PublicHolder.Instance.GlobalData.Energy.GetTimeLeft();
				// At full energy the countdown text is cleared.
				if(temp == "MAX")
				{
					LeftTime.Text = string.Empty;
				}
				else
				{
					LeftTime.Text = PublicHolder.Instance.GlobalData.Energy.GetTimeLeft ();
				}
			}
			
			int TheEnergy = PublicHolder.Instance.GlobalData.Energy.Energy;

			// With exactly one energy left the button manager's ShowFanTuan is called, on every
			// refresh.
			if(TheEnergy == 1 && CSBtnManager.singleBtnManager != null)
			{
				CSBtnManager.singleBtnManager.ShowFanTuan();
			}
			
			for (int i = 0; i < TrEnergy.Length; i++) {
				
				// Example: with energy 3, icons 0–2 show and the rest are hidden.
				TrEnergy[i].renderer.enabled = i < TheEnergy;
			}
		}
	}
}
