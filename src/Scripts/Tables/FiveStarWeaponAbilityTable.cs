/*
 * Loads per-weapon ability names and numeric figures from XML into an ArrayList in document order
 * and a dictionary keyed by WeaponID. Unlike the null-returning lookups elsewhere, GetRecordByKey
 * here indexes the dictionary directly. HasKey is the non-throwing way to test a key first.
 * Loading, ReLoad and ClearData otherwise follow the shared table pattern.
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

	public class FiveStarWeaponAbility
	{
		public uint WeaponID; //五星条状武器ID
		public string Ability_1; //技能1
		public string Ability_2; //技能2
		public float Figure_1; //数值1
		public float Figure_2; //数值2
	}

	#endregion

	public class FiveStarWeaponAbilityTable : IBaseTable
	{
		public FiveStarWeaponAbilityTable()
		{
			m_strFileName = string.Empty;
		}

		bool __Load( XmlDocument xmlDoc )
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/FiveStarWeaponAbilityTable/FiveStarWeaponAbility");
			if ( nodeList == null ) return false;
			foreach( XmlNode node in nodeList )
			{
				FiveStarWeaponAbility refData = new FiveStarWeaponAbility();
				refData.WeaponID = System.Convert.ToUInt32(node.Attributes["WeaponID"].Value);
				refData.Ability_1 = System.Convert.ToString(node.Attributes["Ability_1"].Value);
				refData.Ability_2 = System.Convert.ToString(node.Attributes["Ability_2"].Value);
				// The invariant culture makes "0.5" parse as 0.5 whatever the device locale, and
				// "0,5" throws FormatException.
				refData.Figure_1 = float.Parse(node.Attributes["Figure_1"].Value, CultureInfo.InvariantCulture);
				refData.Figure_2 = float.Parse(node.Attributes["Figure_2"].Value, CultureInfo.InvariantCulture);

				m_vecData.Add( refData );
				// A repeated WeaponID keeps only the last row in the map, though the list holds
				// both.
				m_mapKeyValues[refData.WeaponID] = refData;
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

		public FiveStarWeaponAbility GetRecordByIndex( uint nIndex )
		{
			if ( nIndex >= m_vecData.Count )
			{
				return null;
			}

			return (FiveStarWeaponAbility)m_vecData[(int)nIndex];
		}

		public bool HasKey( int key )
		{
			FiveStarWeaponAbility tmp;
			// The int argument is cast to uint before lookup. TryGetValue reports absence without
			// throwing, so this is the guard to use before GetRecordByKey.
			if ( m_mapKeyValues.TryGetValue( (uint)key, out tmp ) )
			{
				return true;
			}
			
			return false;
		}

		public FiveStarWeaponAbility GetRecordByKey( uint key1 )
		{
			// An absent key throws KeyNotFoundException rather than returning null, so call HasKey
			// first when the ID may not exist.
			return m_mapKeyValues[key1];
		}

		Dictionary< uint, FiveStarWeaponAbility > m_mapKeyValues = new Dictionary<uint, FiveStarWeaponAbility>();
		ArrayList                    m_vecData      = new ArrayList();

		string m_strFileName;
	}
}
