/*
 * Loads six lookup tables from the TableManager and answers record queries by ID or level. Access
 * goes through a lazily created static instance. Every lookup calls CheckInit first, so the tables
 * load on the first query even if Init was never called. Init starts SystemEnv itself when no
 * TableManager is registered yet.
 */
using MobileClient;

public class BanDataManager
{
	private static BanDataManager _Instance = null;
	
	public static BanDataManager Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new BanDataManager();
			}
			return _Instance;
		}
	}
	
	bool b_Inited = false;
	
	ItemTable itemTable;
	WeaponTable weaponTable;
	WeaponExpTable weaponExpTable;
	WeaponPropertyAdditionTable weaponPropertyAdditionTable;
	SkillTable skillTable;
	StrengthenMaterialTable strengthenMaterialTable;
	
	//** 读表
	public void Init()
	{
		TableManager tableManager = SystemEnv.GetInstance().GetManager<TableManager>();
		if (tableManager == null)
		{
			SystemEnv.GetInstance().Init();
			tableManager = SystemEnv.GetInstance().GetManager<TableManager>();
		}
		
		itemTable = tableManager.GetTable<ItemTable>();
		weaponTable = tableManager.GetTable<WeaponTable>();
		weaponExpTable = tableManager.GetTable<WeaponExpTable>();
		weaponPropertyAdditionTable = tableManager.GetTable<WeaponPropertyAdditionTable>();
		skillTable = tableManager.GetTable<SkillTable>();
		strengthenMaterialTable = tableManager.GetTable<StrengthenMaterialTable>();
		
		// Set only after every table is fetched, so if a fetch throws, the next lookup runs Init
		// again.
		b_Inited = true;
	}
	
	void CheckInit()
	{
		if (!b_Inited)
		{
			Init();
		}
	}
	
	public Item GetItem(int id)
	{
		CheckInit();
		return itemTable.GetRecordByKey((uint)id);
	}
	
	public Weapon GetWeapon(int id)
	{
		CheckInit();
		return weaponTable.GetRecordByKey((uint)id);
	}
	
	public StrengthenMaterial GetMaterial(int id)
	{
		CheckInit();
		return strengthenMaterialTable.GetRecordByKey((uint)id);
	}
	
	//** 该等级升到下一级所需的经验
	public WeaponExp GetWeaponExp(int level)
	{
		CheckInit();
		// Keys are bytes: level 256 would wrap to 0, so anything outside 0 to 255 returns null
		// instead.
		if (level < 0 || level > byte.MaxValue)
		{
			return null;
		}
		return weaponExpTable.GetRecordByKey((byte)level);
	}
	
	public Skill GetSkill(int id)
	{
		CheckInit();
		// Skill keys are shorts: 40000 would wrap to -25536, so IDs outside the short range return
		// null.
		if (id < short.MinValue || id > short.MaxValue)
		{
			return null;
		}
		return skillTable.GetRecordByKey((short)id);
	}
	
	//** 分数加成（%）：行是武器等级，列是星级1-9
	public float GetScoreAdd(int level, int star)
	{
		// An out-of-range level (no row) and a star outside 1 to 9 both give 0, so a caller cannot
		// tell a missing row from a zero bonus.
		WeaponPropertyAddition addition = GetAddition(level);
		if (addition == null)
		{
			return 0f;
		}
		switch (star)
		{
		case 1: return addition.ScoreBonus_1;
		case 2: return addition.ScoreBonus_2;
		case 3: return addition.ScoreBonus_3;
		case 4: return addition.ScoreBonus_4;
		case 5: return addition.ScoreBonus_5;
		case 6: return addition.ScoreBonus_6;
		case 7: return addition.ScoreBonus_7;
		case 8: return addition.ScoreBonus_8;
		case 9: return addition.ScoreBonus_9;
		}
		return 0f;
	}
	
	//** 暴击率（%）：行是武器等级，列是星级1-9
	public float GetCritRate(int level, int star)
	{
		WeaponPropertyAddition addition = GetAddition(level);
		if (addition == null)
		{
			return 0f;
		}
		switch (star)
		{
		case 1: return addition.CritRate_1;
		case 2: return addition.CritRate_2;
		case 3: return addition.CritRate_3;
		case 4: return addition.CritRate_4;
		case 5: return addition.CritRate_5;
		case 6: return addition.CritRate_6;
		case 7: return addition.CritRate_7;
		case 8: return addition.CritRate_8;
		case 9: return addition.CritRate_9;
		}
		return 0f;
	}
	
	WeaponPropertyAddition GetAddition(int level)
	{
		CheckInit();
		if (level < 0 || level > byte.MaxValue)
		{
			return null;
		}
		return weaponPropertyAdditionTable.GetRecordByKey((byte)level);
	}
	
	//** 进化前的武器（进化成该武器的那一把），没有为0
	public int GetPrivousWeapon(int id)
	{
		CheckInit();
		for (uint i = 0; i < weaponTable.GetRecordsCount(); i++)
		{
			Weapon weapon = weaponTable.GetRecordByIndex(i);
			// Example: if weapon 12 has TargetWeaponID 15, GetPrivousWeapon(15) returns 12. If two
			// weapons match, the lower index wins, and id 0 never matches.
			if (weapon != null && weapon.TargetWeaponID == (uint)id && id != 0)
			{
				return (int)weapon.WeaponID;
			}
		}
		return 0;
	}
}
