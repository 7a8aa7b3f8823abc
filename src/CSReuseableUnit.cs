/*
 * Keeps one instance of a prefab as a child while enabled. It is created at local zero with the
 * set scale on enable and destroyed on disable, so each enable gives a fresh copy.
 */
using UnityEngine;
 
public class CSReuseableUnit : MonoBehaviour {
    
    public GameObject ObjReuseableUnit;
    
    GameObject theUnit;
    
    public Vector3 scale = Vector3.one;
    

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    
    void OnEnable()
	{
        if(theUnit == null)
		{
            theUnit = (GameObject)Object.Instantiate(ObjReuseableUnit);
            theUnit.transform.parent = transform;
            theUnit.transform.localScale = scale;
            theUnit.transform.localPosition = Vector3.zero;
			
			
        }
        
	}
    
    void OnDisable()
	{
		if(theUnit != null)
		{
            Destroy(theUnit);
            theUnit = null;
			
		}
        
    }
     
}
