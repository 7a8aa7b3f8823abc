/*
 * Loads strengthening material rows (ID, a property byte and an experience value) from XML into an
 * ArrayList in document order and a dictionary keyed by ID. Both loaders feed __Load, which
 * appends. ReLoad works only after a successful path load, and ClearData empties both collections.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace MobileClient
{
	#region 表结构

	public class StrengthenMaterial
	{
		public uint ID; //宝石类型ID
		public byte Property; //0调整值 1强化值
		public uint Exp; //经验值
	}

	#endregion

	public class StrengthenMaterialTable : IBaseTable
	{
		public StrengthenMaterialTable()
		{
			m_strFileName = string.Empty;
		}

		bool __Load( XmlDocument xmlDoc )
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/StrengthenMaterialTable/StrengthenMaterial");
			if ( nodeList == null ) return false;
			foreach( XmlNode node in nodeList )
			{
				StrengthenMaterial refData = new StrengthenMaterial();
				// ID and Exp are unsigned, so a negative value throws OverflowException.
				refData.ID = System.Convert.ToUInt32(node.Attributes["ID"].Value);
				// Property is a byte; values above 255 throw OverflowException.
				refData.Property = System.Convert.ToByte(node.Attributes["Property"].Value);
				refData.Exp = System.Convert.ToUInt32(node.Attributes["Exp"].Value);

				m_vecData.Add( refData );
				// A repeated ID leaves the later row in the map and both rows in the list.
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
			xmlDoc.XmlResolver = null;
			xmlDoc.Load( strPath );

			return __Load( xmlDoc );
		}

		public bool Load( byte[] buf )
		{
			MemoryStream stream = new MemoryStream( buf );
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			// A byte-array load does not record a file name, so ReLoad afterwards still uses
			// whatever path was last set, or returns false if none.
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

		public StrengthenMaterial GetRecordByIndex( uint nIndex )
		{
			if ( nIndex >= m_vecData.Count )
			{
				return null;
			}

			return (StrengthenMaterial)m_vecData[(int)nIndex];
		}


		/// <summary>
		/// Returns null when the ID is absent.
		/// </summary>
		public StrengthenMaterial GetRecordByKey( uint key1 )
		{
			if ( m_mapKeyValues.ContainsKey( key1 ) )
			{
				return m_mapKeyValues[key1];
			}

			return null;
		}

		Dictionary< uint, StrengthenMaterial > m_mapKeyValues = new Dictionary<uint, StrengthenMaterial>();
		ArrayList                    m_vecData      = new ArrayList();

		string m_strFileName;
	}
}
