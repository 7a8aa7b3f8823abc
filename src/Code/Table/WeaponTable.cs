/*
 * Loads weapon definition rows from XML with root WeaponTable and Weapon elements that carry
 * eleven attributes, from WeaponID to InitialExp. Each row is kept in a list in document order and
 * in a dictionary keyed by WeaponID. A repeated WeaponID leaves two rows in the list, but only the
 * last one is reachable through GetRecordByKey.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace MobileClient
{
	public class Weapon
	{
		public uint WeaponID;
		public byte Property;
		public byte Star;
		public byte MaxLevel;
		public uint SkillID;
		public uint TargetWeaponID;
		public uint AdvancedUse_renbi;
		public uint AdvancedUse_WeaponID;
		public byte AdvancedUse_WeaponCount;
		public string Description;
		public uint InitialExp;
	}

	public class WeaponTable : IBaseTable
	{
		private string m_strFileName;
		private Dictionary<uint, Weapon> m_mapKeyValues = new Dictionary<uint, Weapon>();
		/// <summary>
		/// ArrayList holds rows as object, so GetRecordByIndex casts each one back to Weapon.
		/// </summary>
		private ArrayList m_vecData = new ArrayList();

		public WeaponTable() { m_strFileName = string.Empty; }

		private bool __Load(XmlDocument xmlDoc)
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/WeaponTable/Weapon");
			if (nodeList == null) return false;

			foreach (XmlNode nodeRow in nodeList)
			{
				Weapon data = new Weapon();

				data.WeaponID = Convert.ToUInt32(nodeRow.Attributes["WeaponID"].Value);
				// Property, Star, MaxLevel and AdvancedUse_WeaponCount are bytes, so each must be
				// 0 to 255. The uint fields reject negative numbers with OverflowException.
				data.Property = Convert.ToByte(nodeRow.Attributes["Property"].Value);
				data.Star = Convert.ToByte(nodeRow.Attributes["Star"].Value);
				data.MaxLevel = Convert.ToByte(nodeRow.Attributes["MaxLevel"].Value);
				data.SkillID = Convert.ToUInt32(nodeRow.Attributes["SkillID"].Value);
				data.TargetWeaponID = Convert.ToUInt32(nodeRow.Attributes["TargetWeaponID"].Value);
				data.AdvancedUse_renbi = Convert.ToUInt32(nodeRow.Attributes["AdvancedUse_renbi"].Value);
				data.AdvancedUse_WeaponID = Convert.ToUInt32(nodeRow.Attributes["AdvancedUse_WeaponID"].Value);
				data.AdvancedUse_WeaponCount = Convert.ToByte(nodeRow.Attributes["AdvancedUse_WeaponCount"].Value);
				// The attribute value is already a string, so Convert.ToString passes the
				// attribute text through unchanged.
				data.Description = Convert.ToString(nodeRow.Attributes["Description"].Value);
				data.InitialExp = Convert.ToUInt32(nodeRow.Attributes["InitialExp"].Value);

				m_vecData.Add(data);
		        m_mapKeyValues[data.WeaponID] = data;
			}

			return true;
		}

		public bool Load(string strPath)
		{
			if (!File.Exists(strPath))
			{
				return false;
			}

			// Set only after File.Exists passes; ReLoad reads the same path again through this
			// method.
			m_strFileName = strPath;

			XmlDocument xmlDoc = new XmlDocument();

			xmlDoc.Load(strPath);

			return __Load(xmlDoc);
		}

        public bool Load(byte[] buf)
        {
            MemoryStream stream = new MemoryStream(buf);
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);

            return __Load(doc);
        }

		public bool ReLoad()
		{
			if (m_strFileName == string.Empty) return false;

			return Load(m_strFileName);
		}

		public bool ClearData()
		{
			m_vecData.Clear();
			m_mapKeyValues.Clear();

			return true;
		}

		public UInt32 GetRecordsCount()
		{
			return (uint)m_vecData.Count;
		}

		public Weapon GetRecordByIndex(UInt32 nIndex)
		{
			// Out-of-range indexes give null, and nIndex counts rows in document order.
			if (nIndex >= m_vecData.Count) return null;

			return (Weapon)m_vecData[(int)(nIndex)];
		}

	    public Weapon GetRecordByKey(uint key1)
	    {
	        // An unknown WeaponID gives null rather than an exception.
	        if( m_mapKeyValues.ContainsKey(key1) )
	        {
	            return m_mapKeyValues[key1];
	        }
	        return null;
	    }
			}
}
