/*
 * Reads a table of banned-text entries from XML and keeps each record twice: in an ArrayList in
 * document order and in a dictionary keyed by id. Both Load overloads parse the XML and pass it to
 * __Load, which only appends. ReLoad repeats the path load, and ClearData empties both stores.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace MobileClient
{
	#region 表结构

	public class BanString
	{
		public int id; //禁止文字ID。 1 url 2,ip 3 手机号
		public string content; //内容
	}

	#endregion

	public class BanStringTable : IBaseTable
	{
		public BanStringTable()
		{
			m_strFileName = string.Empty;
		}

		/// <summary>
		/// Returns true even when no node matches, giving zero records. A missing id or content
		/// attribute throws NullReferenceException, and rows already parsed stay in both
		/// collections.
		/// </summary>
		bool __Load( XmlDocument xmlDoc )
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes( "/BanStringTable/BanString" );
			if ( nodeList == null ) return false;
			foreach( XmlNode node in nodeList )
			{
				BanString refData = new BanString();
				refData.id = System.Convert.ToInt32( node.Attributes["id"].Value );
				refData.content = System.Convert.ToString( node.Attributes["content"].Value );

				m_vecData.Add( refData );
				// The indexer assignment means a repeated id replaces the earlier map entry while
				// the list keeps both rows, so GetRecordsCount can exceed the number of distinct
				// keys.
				m_mapKeyValues[refData.id] = refData;
			}
			return true;
		}

		public bool Load( string strPath )
		{
			if ( !File.Exists( strPath ) )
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
			// Nothing here clears old data, so without ClearData first every record is appended to
			// m_vecData a second time.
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

		public BanString GetRecordByIndex( uint nIndex )
		{
			if ( nIndex >= m_vecData.Count )
			{
				return null;
			}

			return (BanString)m_vecData[(int)nIndex];
		}


		public BanString GetRecordByKey( int key1 )
		{
			if ( m_mapKeyValues.ContainsKey( key1 ) )
			{
				return m_mapKeyValues[key1];
			}

			return null;
		}

		Dictionary< int, BanString > m_mapKeyValues = new Dictionary<int, BanString>();
		ArrayList                    m_vecData      = new ArrayList();

		string m_strFileName;
	}
}
