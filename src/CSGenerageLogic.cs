using System;
using UnityEngine;

public class CSGenerageLogic : MonoBehaviour{
	
		public GameObject p_rain;
		
		
		// Use this for initialization
		void Start () {
			// Called by name every 0.1s; renaming InitRain silently stops spawning.
			InvokeRepeating("InitRain",0,0.1f);
		}
		
		// Update is called once per frame
		void Update () {
			
	 }
	 private void InitRain()
		{
			// Integer Range excludes the max: x offset spans -100 to 199, z -130 to -31.
			Instantiate (p_rain, new Vector3 (Camera.mainCamera.transform.position.x+ UnityEngine.Random.Range (-100, 200), 70, UnityEngine.Random.Range (-130, -30)), Quaternion.Euler (0, 0, -20));
			
	 	
		}
}
