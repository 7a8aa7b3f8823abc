/*
 * Loads magic-circle skill definitions from XML, including float duration and count values and
 * description templates, into an ArrayList in document order and a dictionary keyed by SkillID.
 * The shared __Load does the parsing for both Load overloads. ReLoad reparses the remembered file,
 * and ClearData resets both stores before a fresh load.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MobileClient
{
	#region 表结构

	public class Skill
	{
		public short SkillID; //魔法阵ID
		public byte Type; //魔法阵属性
		public string SkillName; //魔法阵名称
		public byte SkillLevel; //魔法阵等级
		public float SkillTime; //魔法阵持续时间
		public float Count; //魔法阵减幅数
		public string Description; //魔法阵描述
		public string CountDescription; //魔法阵描述中，减幅数需显示改动；如：暂停时间减少${0}。
		public uint MinSkillUsed; //最低价格仓鱼
	}

	#endregion

	public class SkillTable : IBaseTable
	{
		public SkillTable()
		{
			m_strFileName = string.Empty;
		}

		bool __Load( XmlDocument xmlDoc )
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/SkillTable/Skill");
			if ( nodeList == null ) return false;
			foreach( XmlNode node in nodeList )
			{
				Skill refData = new Skill();
				// SkillID is Int16, so keys must lie between -32768 and 32767; anything beyond
				// throws OverflowException.
				refData.SkillID = System.Convert.ToInt16(node.Attributes["SkillID"].Value);
				refData.Type = System.Convert.ToByte(node.Attributes["Type"].Value);
				refData.SkillName = System.Convert.ToString(node.Attributes["SkillName"].Value);
				refData.SkillLevel = System.Convert.ToByte(node.Attributes["SkillLevel"].Value);
				// Parsing with the invariant culture expects a dot decimal separator, so "2.5"
				// becomes 2.5 on any device locale.
				refData.SkillTime = float.Parse(node.Attributes["SkillTime"].Value, CultureInfo.InvariantCulture);
				refData.Count = float.Parse(node.Attributes["Count"].Value, CultureInfo.InvariantCulture);
				refData.Description = System.Convert.ToString(node.Attributes["Description"].Value);
				// The template is stored as raw text; no placeholder is filled in here.
				refData.CountDescription = System.Convert.ToString(node.Attributes["CountDescription"].Value);
				refData.MinSkillUsed = System.Convert.ToUInt32(node.Attributes["MinSkillUsed"].Value);

				m_vecData.Add( refData );
				// If two rows share a SkillID, the later one wins in the map while both stay in
				// the list.
				m_mapKeyValues[refData.SkillID] = refData;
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

			// Since Load appends, ReLoad without ClearData leaves each skill in the list twice.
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

		public Skill GetRecordByIndex( uint nIndex )
		{
			if ( nIndex >= m_vecData.Count )
			{
				return null;
			}

			return (Skill)m_vecData[(int)nIndex];
		}


		/// <summary>
		/// Returns null for an unknown SkillID.
		/// </summary>
		public Skill GetRecordByKey( short key1 )
		{
			if ( m_mapKeyValues.ContainsKey( key1 ) )
			{
				return m_mapKeyValues[key1];
			}

			return null;
		}

		Dictionary< short, Skill > m_mapKeyValues = new Dictionary<short, Skill>();
		ArrayList                    m_vecData      = new ArrayList();

		string m_strFileName;
	}
}
