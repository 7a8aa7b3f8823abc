/*
 * Stateless helpers for the ban UI that forward to Unity, Newtonsoft.Json or the game's global
 * data.
 */
using UnityEngine;

public static class BanTools
{
	//** 材料：强化锤（铁锤、风锤、雷锤、火锤、水锤），其余是武器
	public static bool IsMaterial(int id)
	{
		// Relies on the hammer entries lying contiguously in TreasureName from Hammer_Iron to
		// Hammer_Water.
		return id >= (int)TreasureName.Hammer_Iron && id <= (int)TreasureName.Hammer_Water;
	}
	
	//** 有主人：装备在某个忍者身上（127 = 没有）
	public static bool HasOwner(int owner)
	{
		return PublicHolder.Instance.GlobalData.IsNinjaIndexCorrect(owner);
	}
	
	public static GameObject CreateObject(Object original)
	{
		return (GameObject)Object.Instantiate(original);
	}
	
	public static GameObject CreateObject(Object original, Vector3 position)
	{
		GameObject go = (GameObject)Object.Instantiate(original);
		go.transform.position = position;
		return go;
	}
	
	public static GameObject CreateObject(Object original, Vector3 position, Quaternion rotation)
	{
		return (GameObject)Object.Instantiate(original, position, rotation);
	}
	
	public static bool PtInRect(float ptX, float ptY, float left, float right, float up, float down)
	{
		// up is the larger Y value. For example, (5,5) lies inside left 0, right 10, up 10, down
		// 0.
		return ptX >= left && ptX <= right && ptY >= down && ptY <= up;
	}
	
	//** 从from到to，process为0到1
	public static float ProcessValue(float from, float to, float process)
	{
		// For example, from 10, to 20 with process 1.5 gives 20, because process is clamped first.
		return from + (to - from) * Mathf.Clamp01(process);
	}
	
	public static string Serialize(object obj)
	{
		return Newtonsoft.Json.JsonConvert.SerializeObject(obj);
	}
}
