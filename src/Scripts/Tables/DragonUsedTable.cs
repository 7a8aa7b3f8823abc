/*
 * Loads per-level material costs for dragon equipment parts from XML. __Load turns each DragonUsed
 * node into a record, appends it to an ArrayList in document order and indexes it by Level. The
 * path overload remembers the file for ReLoad, but the byte-array overload does not, and ClearData
 * resets both collections.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace MobileClient
{
	#region 表结构

	public class DragonUsed
	{
		public byte Level; //青龙装备等级
		public int Gigot_1; //右胳臂消耗羊腿
		public int Milk_1; //右胳臂消耗牛奶
		public int Gigot_2; //左胳臂消耗羊腿
		public int Milk_2; //左胳臂消耗牛奶
		public int Gigot_3; //右腿消耗羊腿
		public int Milk_3; //右腿消耗牛奶
		public int Feather_4; //翅膀消耗羽毛
		public int Gigot_5; //左腿消耗羊腿
		public int Milk_5; //左腿消耗牛奶
	}

	#endregion

	public class DragonUsedTable : IBaseTable
	{
		public DragonUsedTable()
		{
			m_strFileName = string.Empty;
		}

		bool __Load( XmlDocument xmlDoc )
		{
			// The XPath is absolute, so only DragonUsed elements directly under a DragonUsedTable
			// root are read. Any other root yields zero records with a true result.
			XmlNodeList nodeList = xmlDoc.SelectNodes("/DragonUsedTable/DragonUsed");
			if ( nodeList == null ) return false;
			foreach( XmlNode node in nodeList )
			{
				DragonUsed refData = new DragonUsed();
				// Convert.ToByte throws OverflowException for levels outside 0 to 255, and
				// FormatException for text that is not a number.
				refData.Level = System.Convert.ToByte(node.Attributes["Level"].Value);
				refData.Gigot_1 = System.Convert.ToInt32(node.Attributes["Gigot_1"].Value);
				refData.Milk_1 = System.Convert.ToInt32(node.Attributes["Milk_1"].Value);
				refData.Gigot_2 = System.Convert.ToInt32(node.Attributes["Gigot_2"].Value);
				refData.Milk_2 = System.Convert.ToInt32(node.Attributes["Milk_2"].Value);
				refData.Gigot_3 = System.Convert.ToInt32(node.Attributes["Gigot_3"].Value);
				refData.Milk_3 = System.Convert.ToInt32(node.Attributes["Milk_3"].Value);
				refData.Feather_4 = System.Convert.ToInt32(node.Attributes["Feather_4"].Value);
				refData.Gigot_5 = System.Convert.ToInt32(node.Attributes["Gigot_5"].Value);
				refData.Milk_5 = System.Convert.ToInt32(node.Attributes["Milk_5"].Value);

				m_vecData.Add( refData );
				// A repeated Level keeps only the last row in the map, while the list holds every
				// row.
				m_mapKeyValues[refData.Level] = refData;
			}
			return true;
		}

		public bool Load( string strPath )
		{
			if( !File.Exists( strPath ) )
			{
				// A missing file returns false before the stored name changes, so a later ReLoad
				// still targets the last path that existed.
				return false;
			}

			// 设置文件名
			m_strFileName = strPath;

			// 加载文件
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load( strPath );

			return __Load( xmlDoc );
		}

		public bool Load( byte[] buf )
		{
			MemoryStream stream = new MemoryStream( buf );
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, references to external DTDs or entities are not fetched during
			// parsing.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load( stream );
			return __Load( xmlDoc );
		}

		public bool ReLoad()
		{
			if ( m_strFileName == string.Empty )
			{
				return false;
			}

			return Load( m_strFileName );
		}

		public bool ClearData()
		{
			m_vecData.Clear();
			m_mapKeyValues.Clear();

			return true;
		}

		public uint GetRecordsCount()
		{
			return (uint)m_vecData.Count;
		}

		public DragonUsed GetRecordByIndex( uint nIndex )
		{
			if ( nIndex >= m_vecData.Count )
			{
				return null;
			}

			return (DragonUsed)m_vecData[(int)nIndex];
		}


		/// <summary>
		/// Returns null when the level has no row, so callers must check the result before reading
		/// costs.
		/// </summary>
		public DragonUsed GetRecordByKey( byte key1 )
		{
			if ( m_mapKeyValues.ContainsKey( key1 ) )
			{
				return m_mapKeyValues[key1];
			}

			return null;
		}

		Dictionary< byte, DragonUsed > m_mapKeyValues = new Dictionary<byte, DragonUsed>();
		ArrayList                    m_vecData      = new ArrayList();

		string m_strFileName;
	}
}
