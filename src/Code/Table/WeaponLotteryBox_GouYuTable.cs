/*
 * Loads rows from XML with root WeaponLotteryBox_GouYuTable and WeaponLotteryBox_GouYu elements
 * that carry id_1 and level_1 attributes. Rows go into a list in document order for index access
 * and into a dictionary keyed by id_1. For a repeated id_1, the dictionary keeps only the last
 * row.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace MobileClient
{
	public class WeaponLotteryBox_GouYu
	{
		public uint id_1;
		public byte level_1;
	}

	public class WeaponLotteryBox_GouYuTable : IBaseTable
	{
		private string m_strFileName;
		private Dictionary<uint, WeaponLotteryBox_GouYu> m_mapKeyValues = new Dictionary<uint, WeaponLotteryBox_GouYu>();
		private ArrayList m_vecData = new ArrayList();

		public WeaponLotteryBox_GouYuTable() { m_strFileName = string.Empty; }

		private bool __Load(XmlDocument xmlDoc)
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/WeaponLotteryBox_GouYuTable/WeaponLotteryBox_GouYu");
			if (nodeList == null) return false;

			foreach (XmlNode nodeRow in nodeList)
			{
				WeaponLotteryBox_GouYu data = new WeaponLotteryBox_GouYu();

				data.id_1 = Convert.ToUInt32(nodeRow.Attributes["id_1"].Value);
				// level_1 must fit in a byte (0 to 255), or Convert.ToByte throws
				// OverflowException. A missing attribute throws on .Value.
				data.level_1 = Convert.ToByte(nodeRow.Attributes["level_1"].Value);

				m_vecData.Add(data);
		        m_mapKeyValues[data.id_1] = data;
			}

			return true;
		}

		public bool Load(string strPath)
		{
			if (!File.Exists(strPath))
			{
				return false;
			}

			// The path is recorded only after the existence check, so ReLoad can repeat only a
			// file load that found its file.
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

		public WeaponLotteryBox_GouYu GetRecordByIndex(UInt32 nIndex)
		{
			// nIndex is unsigned, so one upper check rejects every out-of-range index.
			if (nIndex >= m_vecData.Count) return null;

			return (WeaponLotteryBox_GouYu)m_vecData[(int)(nIndex)];
		}

	    public WeaponLotteryBox_GouYu GetRecordByKey(uint key1)
	    {
	        WeaponLotteryBox_GouYu value;
	        // TryGetValue does a single lookup and gives null for an absent id_1.
	        return m_mapKeyValues.TryGetValue(key1, out value) ? value : null;
	    }
			}
}
