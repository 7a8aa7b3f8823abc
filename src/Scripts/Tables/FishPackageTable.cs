/*
 * Loads fish package definitions from XML, each giving a cost, a fish reward and a duration, into
 * an ArrayList in document order and a dictionary keyed by PackageID. __Load is shared by the path
 * and byte-array loaders. The remembered path lets ReLoad parse the file again into the same,
 * uncleared collections.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace MobileClient
{
	#region 表结构

	public class FishPackage
	{
		public byte PackageID; //礼包ID
		public uint Use_gouyu; //需消耗勾玉
		public uint Get_Fish; //赠送获得鱼
		public byte Duration; //持续时间，小时
	}

	#endregion

	public class FishPackageTable : IBaseTable
	{
		public FishPackageTable()
		{
			m_strFileName = string.Empty;
		}

		bool __Load( XmlDocument xmlDoc )
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/FishPackageTable/FishPackage");
			if ( nodeList == null ) return false;
			foreach( XmlNode node in nodeList )
			{
				FishPackage refData = new FishPackage();
				// PackageID is a byte key, so only 0 to 255 are accepted; 256 throws
				// OverflowException.
				refData.PackageID = System.Convert.ToByte(node.Attributes["PackageID"].Value);
				refData.Use_gouyu = System.Convert.ToUInt32(node.Attributes["Use_gouyu"].Value);
				refData.Get_Fish = System.Convert.ToUInt32(node.Attributes["Get_Fish"].Value);
				// Duration is a byte, so the largest storable value is 255.
				refData.Duration = System.Convert.ToByte(node.Attributes["Duration"].Value);

				m_vecData.Add( refData );
				// A repeated PackageID overwrites the map entry; the list keeps every row in file
				// order.
				m_mapKeyValues[refData.PackageID] = refData;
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

			// Because the collections are not cleared, ReLoad without ClearData doubles the list
			// contents.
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

		public FishPackage GetRecordByIndex( uint nIndex )
		{
			if ( nIndex >= m_vecData.Count )
			{
				return null;
			}

			// The cast succeeds because __Load only ever adds FishPackage objects to m_vecData.
			return (FishPackage)m_vecData[(int)nIndex];
		}


		public FishPackage GetRecordByKey( byte key1 )
		{
			if ( m_mapKeyValues.ContainsKey( key1 ) )
			{
				return m_mapKeyValues[key1];
			}

			return null;
		}

		Dictionary< byte, FishPackage > m_mapKeyValues = new Dictionary<byte, FishPackage>();
		ArrayList                    m_vecData      = new ArrayList();

		string m_strFileName;
	}
}
