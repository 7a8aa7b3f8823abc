/*
 * Spawns one rain drop every `time` seconds, reusing inactive drops from the shared global queue
 * before instantiating new ones. On destroy it empties that queue and destroys every pooled drop.
 */
using UnityEngine;

public class CSRainControl : MonoBehaviour {
	public GameObject ObjRainDrop;
	public GameObject ObjRainCircle;
	public Transform Trup;
	public Transform TrDown;
	public float time;
	// Use this for initialization
	void Start () {
		InvokeRepeating("InitRainDrops",0,time);
	}
	private void InitRainDrops(){
		GameObject rainDrop = null;
		// Null queue entries are skipped. The loop always ends, because an empty queue leads to a
		// fresh instantiation.
		while(true){
			if(PublicHolder.Instance.GlobalData.qRainDrop.Count<=0)
			{
				rainDrop = (GameObject)Instantiate(ObjRainDrop);
				rainDrop.GetComponent<CSRainDrop>().SetUpAndDown(Trup,TrDown,transform);
				break;
			}else{
				rainDrop = PublicHolder.Instance.GlobalData.qRainDrop.Dequeue();
				if(rainDrop!=null)
				{
					rainDrop.SetActive(true);
					rainDrop.GetComponent<CSRainDrop>().SetUpAndDown(Trup,TrDown,transform);
					break;
				}
			}
		}
	}
	private void OnDestroy(){
		GameObject obj = null;
		while(PublicHolder.Instance.GlobalData.qRainDrop.Count>0){
			obj = PublicHolder.Instance.GlobalData.qRainDrop.Dequeue();
			if(obj!=null) Destroy(obj);
		}
	}
}
