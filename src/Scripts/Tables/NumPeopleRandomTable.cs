/*
 * Loads rows from XML that pair a Time byte with two lower and upper uint limits. Each row is
 * stored in an ArrayList in document order and in a dictionary keyed by Time. The path loader
 * remembers its file so ReLoad can parse it again into the same collections, which only ClearData
 * empties.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace MobileClient
{
	#region 表结构

	public class NumPeopleRandom
	{
		public byte Time; //玩家数量
		public uint LowerLimit_1; //左柱子最小值
		public uint UpperLimit_1; //左柱子最大值
		public uint LowerLimit_2; //右柱子最小值
		public uint UpperLimit_2; //右柱子最大值
	}

	#endregion

	public class NumPeopleRandomTable : IBaseTable
	{
		public NumPeopleRandomTable()
		{
			m_strFileName = string.Empty;
		}

		bool __Load( XmlDocument xmlDoc )
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/NumPeopleRandomTable/NumPeopleRandom");
			if ( nodeList == null ) return false;
			foreach( XmlNode node in nodeList )
			{
				NumPeopleRandom refData = new NumPeopleRandom();
				// Time is parsed as a byte, so keys range from 0 to 255 and larger values throw
				// OverflowException.
				refData.Time = System.Convert.ToByte(node.Attributes["Time"].Value);
				// The limits are stored as read; this loader does not compare lower and upper
				// values.
				refData.LowerLimit_1 = System.Convert.ToUInt32(node.Attributes["LowerLimit_1"].Value);
				refData.UpperLimit_1 = System.Convert.ToUInt32(node.Attributes["UpperLimit_1"].Value);
				refData.LowerLimit_2 = System.Convert.ToUInt32(node.Attributes["LowerLimit_2"].Value);
				refData.UpperLimit_2 = System.Convert.ToUInt32(node.Attributes["UpperLimit_2"].Value);

				m_vecData.Add( refData );
				// If two rows share a Time, lookups by key return the later one while index access
				// still sees both.
				m_mapKeyValues[refData.Time] = refData;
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

			// Appends to the existing data, so pair it with ClearData to avoid duplicate rows in
			// the list.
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

		public NumPeopleRandom GetRecordByIndex( uint nIndex )
		{
			if ( nIndex >= m_vecData.Count )
			{
				return null;
			}

			return (NumPeopleRandom)m_vecData[(int)nIndex];
		}


		/// <summary>
		/// Returns null for a Time with no row.
		/// </summary>
		public NumPeopleRandom GetRecordByKey( byte key1 )
		{
			if ( m_mapKeyValues.ContainsKey( key1 ) )
			{
				return m_mapKeyValues[key1];
			}

			return null;
		}

		Dictionary< byte, NumPeopleRandom > m_mapKeyValues = new Dictionary<byte, NumPeopleRandom>();
		ArrayList                    m_vecData      = new ArrayList();

		string m_strFileName;
	}
}
