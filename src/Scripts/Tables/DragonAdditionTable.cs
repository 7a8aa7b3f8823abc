/*
 * Loads per-level bonus rows for the dragon equipment set from XML, each row holding paired score
 * and money values for several parts. Records go into an ArrayList in document order and a
 * dictionary keyed by Level. The path and byte-array loads share __Load, ReLoad reuses the
 * remembered path, and ClearData empties both stores so a reload does not append duplicates.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace MobileClient
{
	#region 表结构

	public class DragonAddition
	{
		public byte Level; //青龙全套装备等级
		public int ScoreAdd_1; //全青龙5个部位加成随机积分下限
		public int MoneyAdd_1; //全青龙5个部位加成随机分红下限
		public int ScoreAdd_2; //全青龙5个部位加成随机积分上限
		public int MoneyAdd_2; //全青龙5个部位加成随机分红上限
		public int ScoreAdd_3; //右胳臂加成随机积分下限
		public int MoneyAdd_3; //右胳臂加成随机分红下限
		public int ScoreAdd_4; //左臂加成随机积分
		public int MoneyAdd_4; //左臂加成随机分红
		public int ScoreAdd_5; //左腿加成积分
		public int MoneyAdd_5; //左腿加成分红
	}

	#endregion

	public class DragonAdditionTable : IBaseTable
	{
		public DragonAdditionTable()
		{
			m_strFileName = string.Empty;
		}

		/// <summary>
		/// Every listed attribute must be present. A missing one throws NullReferenceException, and
		/// a non-numeric value throws FormatException from Convert, leaving earlier rows loaded.
		/// </summary>
		bool __Load( XmlDocument xmlDoc )
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/DragonAdditionTable/DragonAddition");
			if ( nodeList == null ) return false;
			foreach( XmlNode node in nodeList )
			{
				DragonAddition refData = new DragonAddition();
				// Level is parsed as a byte, so a value such as 300 throws OverflowException, and
				// at most 256 distinct levels (0 to 255) can be keyed.
				refData.Level = System.Convert.ToByte(node.Attributes["Level"].Value);
				refData.ScoreAdd_1 = System.Convert.ToInt32(node.Attributes["ScoreAdd_1"].Value);
				refData.MoneyAdd_1 = System.Convert.ToInt32(node.Attributes["MoneyAdd_1"].Value);
				refData.ScoreAdd_2 = System.Convert.ToInt32(node.Attributes["ScoreAdd_2"].Value);
				refData.MoneyAdd_2 = System.Convert.ToInt32(node.Attributes["MoneyAdd_2"].Value);
				refData.ScoreAdd_3 = System.Convert.ToInt32(node.Attributes["ScoreAdd_3"].Value);
				refData.MoneyAdd_3 = System.Convert.ToInt32(node.Attributes["MoneyAdd_3"].Value);
				refData.ScoreAdd_4 = System.Convert.ToInt32(node.Attributes["ScoreAdd_4"].Value);
				refData.MoneyAdd_4 = System.Convert.ToInt32(node.Attributes["MoneyAdd_4"].Value);
				refData.ScoreAdd_5 = System.Convert.ToInt32(node.Attributes["ScoreAdd_5"].Value);
				refData.MoneyAdd_5 = System.Convert.ToInt32(node.Attributes["MoneyAdd_5"].Value);

				m_vecData.Add( refData );
				// A second row with the same Level overwrites the map entry, but both rows remain
				// reachable by index.
				m_mapKeyValues[refData.Level] = refData;
			}
			return true;
		}

		public bool Load( string strPath )
		{
			if( !File.Exists( strPath ) )
			{
				return false;
			}

			// 设置文件名
			m_strFileName = strPath;

			// 加载文件
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			// The path was stored just before this call, so if the XML is malformed and Load
			// throws, ReLoad still retries the same file.
			xmlDoc.Load( strPath );

			return __Load( xmlDoc );
		}

		public bool Load( byte[] buf )
		{
			MemoryStream stream = new MemoryStream( buf );
			XmlDocument xmlDoc = new XmlDocument();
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

			// Load does not clear the collections, so calling ReLoad without ClearData appends
			// every row again.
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

		public DragonAddition GetRecordByIndex( uint nIndex )
		{
			// Any index at or past the count returns null. The uint parameter rules out negative
			// indices.
			if ( nIndex >= m_vecData.Count )
			{
				return null;
			}

			return (DragonAddition)m_vecData[(int)nIndex];
		}


		public DragonAddition GetRecordByKey( byte key1 )
		{
			if ( m_mapKeyValues.ContainsKey( key1 ) )
			{
				return m_mapKeyValues[key1];
			}

			return null;
		}

		Dictionary< byte, DragonAddition > m_mapKeyValues = new Dictionary<byte, DragonAddition>();
		ArrayList                    m_vecData      = new ArrayList();

		string m_strFileName;
	}
}
