/*
 * Runs a timed skill effect that fires homing wind bullets, one at a time, at enemies between the
 * ninja and a fixed target point on the x axis. Start reads the lifetime and the gap between shots
 * from the ninja in use, subscribes OnEnemyHide to the global hide event, shows all four blades
 * and schedules a sound. Each Update counts skill time, cools the shot gap, drops dead entries
 * from EnemyInAttack, and on every third frame with the gap expired spawns one CSWindBullet at the
 * nearest enemy that has no bullet yet. EnemyInAttack is shared by Update and OnEnemyHide. At zero
 * lifetime the object destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

//止水技能中的风刃
public class CSWindBlade : MonoBehaviour 
{
    #region 成员
    public GameObject ObjWindBullet;
    /// <summary>
    /// Seconds to wait after a shot before the next one; Start replaces any Inspector value with
    /// the weapon's count.
    /// </summary>
    public float FixedTimeGap;

    /// <summary>
    /// Counts down from FixedTimeGap after each shot; it starts at 0 so the first scan can fire at
    /// once, and it keeps going negative while no target is found.
    /// </summary>
    private float CurrentTimeGap = 0;

    private List<GameObject> CurrentEnemys;             //当前场景中的Enemys
    /// <summary>
    /// Enemies with a bullet already on the way; they are skipped as candidates until Update prunes
    /// them for being destroyed or inactive, or OnEnemyHide removes them.
    /// </summary>
    private List<GameObject> EnemyInAttack;      //正被攻击的敌人

    private float mExistTime;
    /// <summary>
    /// Needs at least four entries, since SetBladeLevel indexes 0 through 3.
    /// </summary>
    public UnityEngine.Transform[] TrBlades;

	public AudioSource Au_WindTrigger;
	#endregion

	#region 属性
    /// <summary>
    /// Lifetime kept in mExistTime with myfloatSecretor added; the getter subtracts it again, so
    /// with an offset of 100, setting 5 stores 105 and reading returns 5, as long as the offset
    /// does not change in between.
    /// </summary>
    private float ExistTime
    {
        get
        {
            return mExistTime - PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
        set
        {
            mExistTime = value + PublicHolder.Instance.GlobalData.myfloatSecretor;
        }
    }
	#endregion
    #region 逻辑
    void Start()
    {
        ExistTime = PublicHolder.Instance.GlobalData.ninjaInUse.GetWeaponSkillTime();
        FixedTimeGap = PublicHolder.Instance.GlobalData.ninjaInUse.Weapon.count;
        CurrentEnemys = new List<GameObject>();
        EnemyInAttack = new List<GameObject>();
        PublicHolder.Instance.GlobalData.EnemyHideEvent += OnEnemyHide;
        SetBladeLevel(4);
        // Passes the same lifetime so the soul block lasts as long as this effect.
        CSNinja.singleNinja.csSkillUp.StartEmptySoulBlock(true, ExistTime);

        // Invoke finds the method by name, so renaming PlayWindTriggerSound breaks the call
        // without a compile error.
        Invoke("PlayWindTriggerSound",0.1f);
    }

    private void PlayWindTriggerSound()
    {
        if( PublicHolder.Instance.GlobalData.isSoundEffect )
        {
            Instantiate(Au_WindTrigger);
        }
    }
	//设置风刃的刃数
	public void SetBladeLevel(int _bladeLevel)
	{
		// Values above 4 are clamped and 0 or less hides every blade; level 2 shows blades 0 and 1
		// and hides 2 and 3.
		if( _bladeLevel > 4 )
		{
			_bladeLevel = 4;
		}

		for( int i = 0; i < 4; i++ )
		{
			TrBlades[i].gameObject.SetActive( i < _bladeLevel );
		}
	}

    void Update()
    {	
        CSNinja.singleNinja.AddSkillTime(DictionarySkillTime.FengMoJian, CSNinja.adjustDeltaTime);		//添加Skill使用时间


        CurrentTimeGap -= CSNinja.adjustDeltaTime;

        // Walks backwards so RemoveAt does not shift an unvisited entry into the current index.
        for (int i = EnemyInAttack.Count - 1; i >= 0; i--)
        {
            if (EnemyInAttack[i] == null || !EnemyInAttack[i].activeInHierarchy)
            {
                EnemyInAttack.RemoveAt(i);
            }
        }

        // Scanning only on frames divisible by 3 caps firing at one bullet per three frames even
        // when the gap is zero.
        if (Time.frameCount % 3 == 0 && CurrentTimeGap <= 0)
        {
            CurrentEnemys.Clear();
            if (PublicHolder.Instance.GlobalData.AllEnemys.Count > 0)
            {

                for (int i = 0; i < PublicHolder.Instance.GlobalData.AllEnemys.Count; i++)
                {
                    if (PublicHolder.Instance.GlobalData.AllEnemys[i] != null && PublicHolder.Instance.GlobalData.AllEnemys[i].activeSelf)
                    {
                        // An enemy qualifies when its x is at or right of the ninja and strictly
                        // left of TrFixTarget; with the ninja at 0 and the target at 500, enemies
                        // at 0 and 499 qualify, at 500 or -1 they do not.
                        if (PublicHolder.Instance.GlobalData.AllEnemys[i].transform.position.x >= CSNinja.singleNinja.transform.position.x)
                        {
                            if (PublicHolder.Instance.GlobalData.AllEnemys[i].transform.position.x < CSNinja.singleNinja.csEnemy.TrFixTarget.position.x)
                            {
                                if (!EnemyInAttack.Contains(PublicHolder.Instance.GlobalData.AllEnemys[i]))
                                {
                                    CurrentEnemys.Add(PublicHolder.Instance.GlobalData.AllEnemys[i]);
                                }
                            }
                        }
                    }
                }
            }

            if (PublicHolder.Instance.GlobalData.AllSmallEnemys.Count > 0)
            {

                for (int i = 0; i < PublicHolder.Instance.GlobalData.AllSmallEnemys.Count; i++)
                {
                    if (PublicHolder.Instance.GlobalData.AllSmallEnemys[i] != null && PublicHolder.Instance.GlobalData.AllSmallEnemys[i].activeSelf)
                    {
                        if (PublicHolder.Instance.GlobalData.AllSmallEnemys[i].transform.position.x >= CSNinja.singleNinja.transform.position.x)
                        {
                            if (PublicHolder.Instance.GlobalData.AllSmallEnemys[i].transform.position.x < CSNinja.singleNinja.csEnemy.TrFixTarget.position.x)
                            {
                                if (!EnemyInAttack.Contains(PublicHolder.Instance.GlobalData.AllSmallEnemys[i]))
                                {
                                    CurrentEnemys.Add(PublicHolder.Instance.GlobalData.AllSmallEnemys[i]);
                                }
                            }
                        }
                    }
                }
            }

            //对当前场景中的Enemy根据距离进行排序
            CurrentEnemys.Sort(new CurrentEnemySortByDistance());

            // After sorting, the first active, untargeted entry is the closest, so at most one
            // bullet is spawned per scan.
            for (int i = 0; i < CurrentEnemys.Count; i++)
            {
                //找到第一个未被攻击的Enemy，则刷新一个attacker并跳出for循环
                if (CurrentEnemys[i] != null && CurrentEnemys[i].activeInHierarchy && !EnemyInAttack.Contains(CurrentEnemys[i]))
                {
                    GameObject prefab_attacker = (GameObject)Instantiate(ObjWindBullet);
                    prefab_attacker.transform.position = transform.position;
                    prefab_attacker.GetComponent<CSWindBullet>().Target = CurrentEnemys[i].transform;
                    EnemyInAttack.Add(CurrentEnemys[i]);
                    // The gap resets only when a bullet fires; if nothing qualified, the next scan
                    // three frames later can fire straight away.
                    CurrentTimeGap = FixedTimeGap;
                    break;
                }
            }
        }

        ExistTime -= CSNinja.adjustDeltaTime;
        if (ExistTime <= 0)
        {
            DestroySelf();
        }


    }

    void OnEnemyHide(GameObject _obj)
    {
        if (EnemyInAttack != null && EnemyInAttack.Contains(_obj))
        {
            EnemyInAttack.Remove(_obj);
        }
    }

    void DestroySelf()
    {
        // ClearScreen(false) also runs in OnDestroy, so a timeout calls it twice while any other
        // destruction calls it once.
        CSNinja.singleNinja.ClearScreen(false);
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        PublicHolder.Instance.GlobalData.EnemyHideEvent -= OnEnemyHide;
        CSNinja.singleNinja.ClearScreen(false);
    }
    #endregion

    public class CurrentEnemySortByDistance : IComparer<GameObject>
    {
        /// <summary>
        /// Orders by 3D distance to the ninja, nearest first, reading its position at compare time;
        /// a null on either side compares as equal.
        /// </summary>
        public int Compare(GameObject _left, GameObject _right)
        {
            if (_left == null || _right == null)
            {
                return 0;
            }
            return Mathf.Abs(Vector3.Distance(_left.transform.position, CSNinja.singleNinja.transform.position))
                .CompareTo(Mathf.Abs(Vector3.Distance(_right.transform.position, CSNinja.singleNinja.transform.position)));
        }
    }
}
