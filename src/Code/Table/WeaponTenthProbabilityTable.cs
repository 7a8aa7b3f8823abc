/*
 * Loads rows from XML with root WeaponTenthProbabilityTable and WeaponTenthProbability elements
 * that carry WeaponID and Level. Rows are listed in document order for index access and mapped by
 * WeaponID. For a repeated WeaponID, the map keeps the last row.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace MobileClient
{
	public class WeaponTenthProbability
	{
		public uint WeaponID;
		public byte Level;
	}

	public class WeaponTenthProbabilityTable : IBaseTable
	{
		private string m_strFileName;
		private Dictionary<uint, WeaponTenthProbability> m_mapKeyValues = new Dictionary<uint, WeaponTenthProbability>();
		private ArrayList m_vecData = new ArrayList();

		public WeaponTenthProbabilityTable() { m_strFileName = string.Empty; }

		private bool __Load(XmlDocument xmlDoc)
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/WeaponTenthProbabilityTable/WeaponTenthProbability");
			if (nodeList == null) return false;

			foreach (XmlNode nodeRow in nodeList)
			{
				WeaponTenthProbability data = new WeaponTenthProbability();

				data.WeaponID = Convert.ToUInt32(nodeRow.Attributes["WeaponID"].Value);
				// Level goes through Convert.ToByte, so it must be 0 to 255, and WeaponID must be
				// a non-negative value that fits in a uint.
				data.Level = Convert.ToByte(nodeRow.Attributes["Level"].Value);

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

			m_strFileName = strPath;

			XmlDocument xmlDoc = new XmlDocument();

			xmlDoc.Load(strPath);

			return __Load(xmlDoc);
		}

        public bool Load(byte[] buf)
        {
            // Byte loads leave m_strFileName as it was, so ReLoad returns false for a table that
            // was only ever filled this way.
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

		public WeaponTenthProbability GetRecordByIndex(UInt32 nIndex)
		{
			// The index is unsigned, so one upper check covers all invalid values.
			if (nIndex >= m_vecData.Count) return null;

			return (WeaponTenthProbability)m_vecData[(int)(nIndex)];
		}

	    public WeaponTenthProbability GetRecordByKey(uint key1)
	    {
	        WeaponTenthProbability value;
	        // Returns null for an absent WeaponID, using a single dictionary lookup.
	        return m_mapKeyValues.TryGetValue(key1, out value) ? value : null;
	    }
			}
}
