/*
 * Runs a timed protection shield around the ninja. Start draws a line effect for 0.2 s, adds a
 * light after 0.05 s and the shield after 0.3 s, both parented so they go with this object. Each
 * frame adds skill time, counts the protection down and keeps the ninja collider radius at 100 or
 * more. At zero the radius drops to 5, the screen is cleared and the shield destroys itself.
 */
using UnityEngine;

public class CSProShield : MonoBehaviour 
{
	public GameObject ObjThuLine;
	GameObject theThuLine;
	
	public GameObject ObjThuLight;
	GameObject theThuLight;
	
	public GameObject ObjThuShield;
	GameObject theThuShield;
	
	public Vector3 V3StartPos;
	public Vector3 V3EndPos;
	
	DictionarySkillTime SkillType;
	
	float mHaveProtectTime;
	
	/// <summary>
	/// The field stores the value minus myfloatSecretor and the getter adds it back, so reads
	/// return what was written.
	/// </summary>
	float flHaveProtectTime
	{
		get
		{
			return mHaveProtectTime + PublicHolder.Instance.GlobalData.myfloatSecretor;
		}
		
		set
		{
			mHaveProtectTime = value - PublicHolder.Instance.GlobalData.myfloatSecretor;
		}
	}
	
	void Start () 
	{
		InstantiateLine();
		Invoke("InstantiateLight", 0.05f);
		Invoke("InstantiateShield", 0.3f);
	}
	
	/// <summary>
	/// Call right after instantiation so that the duration and skill type are set before Update
	/// starts counting.
	/// </summary>
	public void InitProShield(DictionarySkillTime _skill, float _time)
	{
		SkillType = _skill;
		flHaveProtectTime = _time;
	}
	
	void Update () 
	{
		CSNinja.singleNinja.AddSkillTime(SkillType, CSNinja.adjustDeltaTime);
	
		flHaveProtectTime -= CSNinja.adjustDeltaTime;
		
		// 修改因帧率高造成的玩家与吸收眼碰撞后，不能成功吸收到眼的bug.
		if(CSNinja.singleNinja.NinjaColider.radius < 100.0f)
		{
			CSNinja.singleNinja.NinjaColider.radius = 100.0f;
		}
		
		if(flHaveProtectTime <= 0)
		{
			CSNinja.singleNinja.NinjaColider.radius = 5.0f;
			CSNinja.singleNinja.ClearScreen(false);
			Destroy(gameObject);
		}
	}
	
	void InstantiateLine()
	{
		theThuLine = (GameObject)Instantiate(ObjThuLine, transform.position, Quaternion.identity);
		theThuLine.GetComponent<LineRenderer>().SetPosition(0, V3StartPos);
		theThuLine.GetComponent<LineRenderer>().SetPosition(1, V3EndPos);
		Destroy(theThuLine, 0.2f);
	}
	
	void InstantiateLight()
	{
		theThuLight = (GameObject)Instantiate(ObjThuLight, transform.position, Quaternion.identity);
		theThuLight.transform.parent = transform;
	}
	
	void InstantiateShield()
	{
		theThuShield = (GameObject)Instantiate(ObjThuShield, transform.position, Quaternion.identity);
		theThuShield.transform.parent = transform;
	}
}
