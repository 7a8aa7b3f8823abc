/*
 * Loads PvP cost and reward rows from XML into an ArrayList in document order and a dictionary
 * keyed by the byte ID. Path and byte-array loading both end in __Load. Only the path load enables
 * ReLoad, and the collections grow with each load until ClearData runs.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace MobileClient
{
	#region 表结构

	public class PvpCost
	{
		public byte ID; //0 arena 1 pk
		public short con_num; //消耗道具的个数
		public short reward_num; //奖励
		public short reward_fish; //获得奇幻鱼
	}

	#endregion

	public class PvpCostTable : IBaseTable
	{
		public PvpCostTable()
		{
			m_strFileName = string.Empty;
		}

		bool __Load( XmlDocument xmlDoc )
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/PvpCostTable/PvpCost");
			if ( nodeList == null ) return false;
			foreach( XmlNode node in nodeList )
			{
				PvpCost refData = new PvpCost();
				refData.ID = System.Convert.ToByte(node.Attributes["ID"].Value);
				// The counts are Int16, so values outside -32768 to 32767, for example 40000,
				// throw OverflowException; negative values are accepted.
				refData.con_num = System.Convert.ToInt16(node.Attributes["con_num"].Value);
				refData.reward_num = System.Convert.ToInt16(node.Attributes["reward_num"].Value);
				refData.reward_fish = System.Convert.ToInt16(node.Attributes["reward_fish"].Value);

				m_vecData.Add( refData );
				// A duplicate ID keeps only its last row in the map, while the list keeps both.
				m_mapKeyValues[refData.ID] = refData;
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
			// External DTDs and entities are not resolved because the resolver is null.
			xmlDoc.XmlResolver = null;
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

		public PvpCost GetRecordByIndex( uint nIndex )
		{
			if ( nIndex >= m_vecData.Count )
			{
				return null;
			}

			return (PvpCost)m_vecData[(int)nIndex];
		}


		/// <summary>
		/// Returns null when no row has that ID.
		/// </summary>
		public PvpCost GetRecordByKey( byte key1 )
		{
			if ( m_mapKeyValues.ContainsKey( key1 ) )
			{
				return m_mapKeyValues[key1];
			}

			return null;
		}

		Dictionary< byte, PvpCost > m_mapKeyValues = new Dictionary<byte, PvpCost>();
		ArrayList                    m_vecData      = new ArrayList();

		string m_strFileName;
	}
}
