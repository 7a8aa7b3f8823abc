/*
 * Parses fish exchange rules from XML into FishConversion records, stored in file order in an
 * ArrayList and keyed by ID in a dictionary. Loading from a path records the file name for ReLoad.
 * Loading from bytes parses the same way without recording a name. Loads only append, so ClearData
 * must precede a repeat load.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace MobileClient
{
	#region 表结构

	public class FishConversion
	{
		public uint ID; //鱼种类标志
		public uint NeedFish; //需要的鱼数量
		public string Description; //注解描述
		public byte AllowDuplicate; //是否允许兑换多个
		public byte LimitNum; //鱼兑换最大个数
	}

	#endregion

	public class FishConversionTable : IBaseTable
	{
		public FishConversionTable()
		{
			m_strFileName = string.Empty;
		}

		bool __Load( XmlDocument xmlDoc )
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/FishConversionTable/FishConversion");
			if ( nodeList == null ) return false;
			foreach( XmlNode node in nodeList )
			{
				FishConversion refData = new FishConversion();
				// ID and NeedFish use Convert.ToUInt32, so a negative value such as "-1" throws
				// OverflowException.
				refData.ID = System.Convert.ToUInt32(node.Attributes["ID"].Value);
				refData.NeedFish = System.Convert.ToUInt32(node.Attributes["NeedFish"].Value);
				refData.Description = System.Convert.ToString(node.Attributes["Description"].Value);
				// AllowDuplicate and LimitNum are bytes, so 256 or more throws OverflowException.
				refData.AllowDuplicate = System.Convert.ToByte(node.Attributes["AllowDuplicate"].Value);
				refData.LimitNum = System.Convert.ToByte(node.Attributes["LimitNum"].Value);

				m_vecData.Add( refData );
				// A duplicate ID leaves the later row in the map and both rows in the list.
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
			// Byte-array loading leaves m_strFileName untouched, so a table filled only this way
			// makes ReLoad return false.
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

		public FishConversion GetRecordByIndex( uint nIndex )
		{
			if ( nIndex >= m_vecData.Count )
			{
				return null;
			}

			return (FishConversion)m_vecData[(int)nIndex];
		}


		/// <summary>
		/// Returns null for an unknown ID instead of throwing.
		/// </summary>
		public FishConversion GetRecordByKey( uint key1 )
		{
			if ( m_mapKeyValues.ContainsKey( key1 ) )
			{
				return m_mapKeyValues[key1];
			}

			return null;
		}

		Dictionary< uint, FishConversion > m_mapKeyValues = new Dictionary<uint, FishConversion>();
		ArrayList                    m_vecData      = new ArrayList();

		string m_strFileName;
	}
}
