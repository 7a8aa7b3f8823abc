/*
 * Drops waves of fire projectiles spread across 300 units above FireUpPos. Each projectile gets
 * TrNinja so its hits feed CSNinja.
 */
using UnityEngine;

public class CSFireRain : MonoBehaviour {
	public Transform FireUpPos;
	
	public Transform TrNinja;
	public GameObject p_fire;
	
	GameObject theFire;
	
	public Transform TrParent;
	
	public int iFireWave;
	
	public int iFireNum;
	
	public int iX;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ShotFire(){
		// Spacing between lanes. For example, with iFireNum 5, iX is 60 and the lanes sit at
		// offsets 0, 60, 120, 180 and 240.
		iX = 300 / iFireNum;	// 每个元素之间差 距离
		if(iFireWave > 0){
			for(int i=0;i<iFireNum;i++){
				// Shot i is invoked by name as FireShot0 to FireShot5, each after a random delay
				// of 0.3 to 1 seconds.
				Invoke("FireShot"+i,Random.Range(0.3f,1.0f));
			}
		}
		
		// Counts down and repeats every second while waves remain. With iFireWave 3, the first
		// call fires, and two more waves follow one second apart.
		iFireWave--;
		
		if(iFireWave>0){
			Invoke("ShotFire",1.0f);
		}
	}
	
	void FireShot0(){  
		// Random.Range with ints excludes the maximum, so the jitter is -10 to 9.
		int Xoffset = Random.Range(-10,10);
		// Spawned rotated 130 degrees on z under TrParent. theFire only ever holds the latest
		// spawn.
		theFire = (GameObject)GameObject.Instantiate(p_fire,FireUpPos.transform.position + new Vector3(Xoffset,0,0),Quaternion.Euler(0,0,130));
		theFire.transform.parent = TrParent.transform;
		theFire.GetComponent<CSFire>().TrNinja = TrNinja;
	}		
	
	void FireShot1(){
		int Xoffset = Random.Range(-10,10);
		theFire = (GameObject)GameObject.Instantiate(p_fire,FireUpPos.transform.position + new Vector3(Xoffset + iX * 1,0,0),Quaternion.Euler(0,0,130));
		theFire.transform.parent = TrParent.transform;
		theFire.GetComponent<CSFire>().TrNinja = TrNinja;
	}
	void FireShot2(){
		int Xoffset = Random.Range(-10,10);
		theFire = (GameObject)GameObject.Instantiate(p_fire,FireUpPos.transform.position + new Vector3(Xoffset + iX * 2,0,0),Quaternion.Euler(0,0,130));
		theFire.transform.parent = TrParent.transform;
		theFire.GetComponent<CSFire>().TrNinja = TrNinja;
	}
	void FireShot3(){
		int Xoffset = Random.Range(-10,10);
		theFire = (GameObject)GameObject.Instantiate(p_fire,FireUpPos.transform.position + new Vector3(Xoffset + iX * 3,0,0),Quaternion.Euler(0,0,130));
		theFire.transform.parent = TrParent.transform;
		theFire.GetComponent<CSFire>().TrNinja = TrNinja;
	}
	void FireShot4(){	
		int Xoffset = Random.Range(-10,10);
		theFire = (GameObject)GameObject.Instantiate(p_fire,FireUpPos.transform.position + new Vector3(Xoffset + iX * 4,0,0),Quaternion.Euler(0,0,130));
		theFire.transform.parent = TrParent.transform;
		theFire.GetComponent<CSFire>().TrNinja = TrNinja;
	}
	void FireShot5(){
		int Xoffset = Random.Range(-10,10);
		theFire = (GameObject)GameObject.Instantiate(p_fire,FireUpPos.transform.position + new Vector3(Xoffset + iX * 5,0,0),Quaternion.Euler(0,0,130));
		theFire.transform.parent = TrParent.transform;
		theFire.GetComponent<CSFire>().TrNinja = TrNinja;
	}
}
