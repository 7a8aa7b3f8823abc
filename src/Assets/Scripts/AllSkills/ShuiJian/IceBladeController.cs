/*
 * Spawns ice blades in mirrored pairs at height -53, DistanceGrow units left of the enemy's fix
 * target, one pair at once and one more every InvokeTime until IceBladeNum drops below zero. Each
 * blade goes under the ninja's TrLinesContainer with a random tilt and a random integer Height,
 * and is kept in ListIceBlade so OnDestroy can remove the survivors.
 */
using UnityEngine;
using System.Collections.Generic;
public class IceBladeController : MonoBehaviour 
{
    public GameObject ObjIceBlade;
    GameObject TheIceBlade;
    public int BladeMaxHeight;
    public int BladeMinHetght;
    public int IceBladeNum;
    public float InvokeTime;
    public float SkillTime;
    public Transform TrNinja;
	int PicIndex;
    public float DistanceGrow;
    public float IceBladeGap;
	public Transform TrFallPoint;

	List<GameObject> ListIceBlade = new List<GameObject>();

	void Start () 
    {
        ShowIceBlade();
        // The controller, and through OnDestroy its blades, lasts SkillTime plus 10 seconds.
        Destroy(gameObject, SkillTime + 10);
	}
    void ShowIceBlade()
    {
        // IceBladeNum falls by 2 per pass, so 5 gives passes at 5, 3 and 1, and 4 gives passes at
        // 4, 2 and 0; both make six blades.
        if (IceBladeNum >= 0)
        {
            TheIceBlade = (GameObject)Instantiate(ObjIceBlade);
            TheIceBlade.transform.position =
                new Vector3(CSNinja.singleNinja.csEnemy.TrFixTarget.transform.position.x -
                DistanceGrow, -53, 0);
            TheIceBlade.transform.parent = TrNinja.GetComponent<CSNinja>().TrLinesContainer;
            TheIceBlade.transform.localEulerAngles = new Vector3(0, 0, Random.Range(-30f, 30f));
            TheIceBlade.GetComponent<CSIceBlade>().Height = Random.Range(BladeMinHetght, BladeMaxHeight);
			ListIceBlade.Add(TheIceBlade);
            // 重复以上过程
            TheIceBlade = (GameObject)Instantiate(ObjIceBlade);
            TheIceBlade.transform.position =
                new Vector3(CSNinja.singleNinja.csEnemy.TrFixTarget.transform.position.x -
                DistanceGrow, -53, 0);
            TheIceBlade.transform.parent = TrNinja.GetComponent<CSNinja>().TrLinesContainer;
            // The second blade is turned about 180 degrees from the first, mirroring it.
            TheIceBlade.transform.localEulerAngles = new Vector3(0, 0, Random.Range(150f, 210f));
            TheIceBlade.GetComponent<CSIceBlade>().Height = Random.Range(BladeMinHetght, BladeMaxHeight);
			ListIceBlade.Add(TheIceBlade);
            // Each pair moves closer, e.g. 112, 107, 102, then 100; values of 100 or less stay as
            // they are.
            if (DistanceGrow > 105f)
            {
                DistanceGrow -= 5;
            }
            else if (DistanceGrow > 100 && DistanceGrow < 105)
            {
                DistanceGrow = 100;
            }
            IceBladeNum -= 2;
            Invoke("ShowIceBlade", InvokeTime);
        }
    }

	void OnDestroy()
	{
		foreach(GameObject item in ListIceBlade)
		{
			if(item != null)
			{
				Destroy(item);
			}
		}
	}
}
