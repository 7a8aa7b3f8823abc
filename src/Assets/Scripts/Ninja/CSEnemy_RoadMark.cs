/*
 * Shows a distance marker reading iJourney metres and hands its fall point to its child blades and
 * bones. It destroys itself after 8 seconds, or once the game state is 0, which it checks every
 * 0.1 seconds.
 */
using UnityEngine;

public class CSEnemy_RoadMark : MonoBehaviour {
	public Transform[] TrBlade;
	public Transform[] TrBone;
	public Transform TrFallPos;
	public int iJourney;
	public SpriteText STJourney;
	
	// Use this for initialization
	void Start () {
		// Without a TrFallPos it looks up LineNotSeenPos but leaves the children's fall points
		// unchanged.
		if(TrFallPos==null)
		{
			TrFallPos=GameObject.Find("LineNotSeenPos").transform;
		}
		else
		{
			for(int i=0;i<TrBlade.Length;i++)
			{
				TrBlade[i].GetComponent<CSEnemy_Blade>().TrFallPoint=TrFallPos;
			}
			for(int i=0;i<TrBone.Length;i++)
			{
				TrBone[i].GetComponent<CSEnemy_RoadBone>().TrFallPoint=TrFallPos;
			}
		}
		STJourney.Text=iJourney.ToString()+"m";
		Destroy(gameObject,8);

		InvokeRepeating("CheckGameState",0.1f,0.1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void CheckGameState()
	{
		if(PublicHolder.Instance.GlobalData.theGameState==0)
		{
			Destroy(gameObject);
		}
	}
}
