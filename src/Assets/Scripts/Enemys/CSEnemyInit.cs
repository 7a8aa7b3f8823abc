// The run's spawner (CSNinja.csEnemy, CSCloudControl.csInit): the level it plays, its start/stop switches and the pools of reused
// enemies and coins. Written from its callers; the spawning itself comes with the run.
using System.Collections.Generic;
using UnityEngine;

public class CSEnemyInit : MonoBehaviour
{
	// pools of objects put back by CSCoin (<= 20), CSCoin_Trail (< 15), CSEnemy_bat (<= 5) and CSEnemy_Blade (<= 5)
	public static Queue<GameObject> qCoins = new Queue<GameObject>();
	public static Queue<GameObject> qCoinTrail = new Queue<GameObject>();
	public static Queue<GameObject> qBat = new Queue<GameObject>();
	public static Queue<GameObject> qBlade = new Queue<GameObject>();

	public Transform TrFixTarget;       // the ninja's fixed x: enemies left of it are passed (skills only hit those)
	public bool isInitPredefine;        // the tutorial's predefined enemies are being laid out
	public float totalPosAdd;           // how far the level has been laid out

	private string mGame = string.Empty;
	private bool isInitEnemy;
	private bool isInitUpgradeTool;
	private bool isShowDistance;

	/// The level to play: the part of a CSLevelData game string before '@' (or a tutorial's game).
	public void SetGame(string _game)
	{
		mGame = _game == null ? string.Empty : _game;
	}

	public void StartInitEnemy()
	{
		isInitEnemy = true;
	}

	public void EndInitEnemy()
	{
		isInitEnemy = false;
	}

	public void StartInitUpgradeTool()
	{
		isInitUpgradeTool = true;
	}

	/// The run is over: stop laying out everything.
	public void EndInitAllStuff()
	{
		isInitEnemy = false;
		isInitUpgradeTool = false;
		isInitPredefine = false;
		totalPosAdd = 0;
		isShowDistance = false;
	}

	/// The enemy the tutorial points at: the nearest one still ahead of the ninja.
	public Transform GetTutorialFocus()
	{
		if (TrFixTarget == null || PublicHolder.Instance.GlobalData.AllEnemys == null)
		{
			return null;
		}
		Transform focus = null;
		float fixX = TrFixTarget.position.x;
		foreach (GameObject enemy in PublicHolder.Instance.GlobalData.AllEnemys)
		{
			if (enemy == null || enemy.transform.position.x < fixX)
			{
				continue;
			}
			if (focus == null || enemy.transform.position.x < focus.position.x)
			{
				focus = enemy.transform;
			}
		}
		return focus;
	}

	/// The distance mark shown while the run is paused.
	public void ShowDistance()
	{
		isShowDistance = true;
	}

	public void HideDisMark()
	{
		isShowDistance = false;
	}
}
