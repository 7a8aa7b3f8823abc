/*
 * Reads item definitions (ID, type, name, picture references and description) from XML into an
 * ArrayList in document order and a dictionary keyed by ItemID. Both Load overloads parse XML and
 * call __Load, which appends without clearing. ReLoad repeats the last successful path load, and
 * lookups by index or key return null when nothing matches.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace MobileClient
{
	#region 表结构

	public class Item
	{
		public uint ItemID; //物品ID
		public byte Type; //物品属性. 1 巨龙装备
		public string Name; //物品名称
		public string PictrueID; //对应图片号
		public string Description; //描述
		public string NamePictrue; //图片名称
	}

	#endregion

	public class ItemTable : IBaseTable
	{
		public ItemTable()
		{
			m_strFileName = string.Empty;
		}

		bool __Load( XmlDocument xmlDoc )
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/ItemTable/Item");
			if ( nodeList == null ) return false;
			foreach( XmlNode node in nodeList )
			{
				Item refData = new Item();
				// ItemID is unsigned, so a negative value throws OverflowException.
				refData.ItemID = System.Convert.ToUInt32(node.Attributes["ItemID"].Value);
				// Type is a byte; a value above 255 throws OverflowException.
				refData.Type = System.Convert.ToByte(node.Attributes["Type"].Value);
				// The string attributes are stored exactly as written, so an empty attribute gives
				// an empty string; only a missing attribute throws.
				refData.Name = System.Convert.ToString(node.Attributes["Name"].Value);
				refData.PictrueID = System.Convert.ToString(node.Attributes["PictrueID"].Value);
				refData.Description = System.Convert.ToString(node.Attributes["Description"].Value);
				refData.NamePictrue = System.Convert.ToString(node.Attributes["NamePictrue"].Value);

				m_vecData.Add( refData );
				// A repeated ItemID replaces the earlier map entry but leaves both rows in the
				// list.
				m_mapKeyValues[refData.ItemID] = refData;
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

		public Item GetRecordByIndex( uint nIndex )
		{
			if ( nIndex >= m_vecData.Count )
			{
				return null;
			}

			// Index order matches element order in the XML.
			return (Item)m_vecData[(int)nIndex];
		}


		public Item GetRecordByKey( uint key1 )
		{
			if ( m_mapKeyValues.ContainsKey( key1 ) )
			{
				return m_mapKeyValues[key1];
			}

			return null;
		}

		Dictionary< uint, Item > m_mapKeyValues = new Dictionary<uint, Item>();
		ArrayList                    m_vecData      = new ArrayList();

		string m_strFileName;
	}
}
