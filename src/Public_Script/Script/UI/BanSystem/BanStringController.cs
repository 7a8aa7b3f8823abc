/*
 * A lazily created singleton that looks up prompt strings by ID in the BanStringTable taken from
 * the TableManager.
 */
using UnityEngine;
using MobileClient;

public class BanStringController
{
	private static BanStringController _Instance = null;
	
	public static BanStringController Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new BanStringController();
			}
			return _Instance;
		}
	}
	
	BanStringTable banStringTable;
	
	//** 武器系统的提示文字（table/BanStringTable）
	public string GetString(int id)
	{
		// The table is fetched again on each call while it is still null, so an early call made
		// before the tables are loaded does not block later lookups.
		if (banStringTable == null)
		{
			TableManager tableManager = SystemEnv.GetInstance().GetManager<TableManager>();
			if (tableManager != null)
			{
				banStringTable = tableManager.GetTable<BanStringTable>();
			}
		}
		
		BanString banString = banStringTable != null ? banStringTable.GetRecordByKey(id) : null;
		if (banString == null)
		{
			Debug.LogWarning("ban string is null id:" + id);
			// A missing table or a missing record both yield an empty string after the warning.
			return string.Empty;
		}
		return banString.content;
	}
}
