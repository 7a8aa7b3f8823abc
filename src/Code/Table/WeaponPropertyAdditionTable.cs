/*
 * Loads per-Type bonus rows from XML with root WeaponPropertyAdditionTable and
 * WeaponPropertyAddition elements. Each element carries a byte Type and eighteen float attributes:
 * ScoreBonus_1 to ScoreBonus_9 and CritRate_1 to CritRate_9. Rows are stored in document order in
 * a list for index access and in a dictionary keyed by Type, where a repeated Type keeps its last
 * row. Loading from a file path also records the path for ReLoad; loading from bytes does not.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace MobileClient
{
	/// <summary>
	/// Plain record for one row. The float fields hold the attribute values as parsed, with no
	/// scaling.
	/// </summary>
	public class WeaponPropertyAddition
	{
		public byte Type;
		public float ScoreBonus_1;
		public float ScoreBonus_2;
		public float ScoreBonus_3;
		public float ScoreBonus_4;
		public float ScoreBonus_5;
		public float ScoreBonus_6;
		public float ScoreBonus_7;
		public float ScoreBonus_8;
		public float ScoreBonus_9;
		public float CritRate_1;
		public float CritRate_2;
		public float CritRate_3;
		public float CritRate_4;
		public float CritRate_5;
		public float CritRate_6;
		public float CritRate_7;
		public float CritRate_8;
		public float CritRate_9;
	}

	public class WeaponPropertyAdditionTable : IBaseTable
	{
		private string m_strFileName;
		private Dictionary<byte, WeaponPropertyAddition> m_mapKeyValues = new Dictionary<byte, WeaponPropertyAddition>();
		private ArrayList m_vecData = new ArrayList();

		public WeaponPropertyAdditionTable() { m_strFileName = string.Empty; }

		private bool __Load(XmlDocument xmlDoc)
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/WeaponPropertyAdditionTable/WeaponPropertyAddition");
			if (nodeList == null) return false;

			foreach (XmlNode nodeRow in nodeList)
			{
				WeaponPropertyAddition data = new WeaponPropertyAddition();

				// Type must be 0 to 255 for Convert.ToByte, and all eighteen attributes below must
				// be present. Otherwise reading .Value throws and parsing stops, while rows
				// already parsed stay in the collections.
				data.Type = Convert.ToByte(nodeRow.Attributes["Type"].Value);
				// InvariantCulture fixes the decimal point as '.', so "1.5" reads as 1.5 on any
				// device locale, while a value written as "1,5" does not parse as 1.5.
				data.ScoreBonus_1 = float.Parse(nodeRow.Attributes["ScoreBonus_1"].Value, CultureInfo.InvariantCulture);
				data.ScoreBonus_2 = float.Parse(nodeRow.Attributes["ScoreBonus_2"].Value, CultureInfo.InvariantCulture);
				data.ScoreBonus_3 = float.Parse(nodeRow.Attributes["ScoreBonus_3"].Value, CultureInfo.InvariantCulture);
				data.ScoreBonus_4 = float.Parse(nodeRow.Attributes["ScoreBonus_4"].Value, CultureInfo.InvariantCulture);
				data.ScoreBonus_5 = float.Parse(nodeRow.Attributes["ScoreBonus_5"].Value, CultureInfo.InvariantCulture);
				data.ScoreBonus_6 = float.Parse(nodeRow.Attributes["ScoreBonus_6"].Value, CultureInfo.InvariantCulture);
				data.ScoreBonus_7 = float.Parse(nodeRow.Attributes["ScoreBonus_7"].Value, CultureInfo.InvariantCulture);
				data.ScoreBonus_8 = float.Parse(nodeRow.Attributes["ScoreBonus_8"].Value, CultureInfo.InvariantCulture);
				data.ScoreBonus_9 = float.Parse(nodeRow.Attributes["ScoreBonus_9"].Value, CultureInfo.InvariantCulture);
				data.CritRate_1 = float.Parse(nodeRow.Attributes["CritRate_1"].Value, CultureInfo.InvariantCulture);
				data.CritRate_2 = float.Parse(nodeRow.Attributes["CritRate_2"].Value, CultureInfo.InvariantCulture);
				data.CritRate_3 = float.Parse(nodeRow.Attributes["CritRate_3"].Value, CultureInfo.InvariantCulture);
				data.CritRate_4 = float.Parse(nodeRow.Attributes["CritRate_4"].Value, CultureInfo.InvariantCulture);
				data.CritRate_5 = float.Parse(nodeRow.Attributes["CritRate_5"].Value, CultureInfo.InvariantCulture);
				data.CritRate_6 = float.Parse(nodeRow.Attributes["CritRate_6"].Value, CultureInfo.InvariantCulture);
				data.CritRate_7 = float.Parse(nodeRow.Attributes["CritRate_7"].Value, CultureInfo.InvariantCulture);
				data.CritRate_8 = float.Parse(nodeRow.Attributes["CritRate_8"].Value, CultureInfo.InvariantCulture);
				data.CritRate_9 = float.Parse(nodeRow.Attributes["CritRate_9"].Value, CultureInfo.InvariantCulture);

				m_vecData.Add(data);
		        m_mapKeyValues[data.Type] = data;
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
            // The MemoryStream wraps buf directly, so the bytes must hold a complete XML document,
            // such as a TextAsset's bytes, or XmlDocument.Load throws.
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
			// Both the list and the dictionary are emptied together, so index and key lookups stay
			// consistent.
			m_mapKeyValues.Clear();

			return true;
		}

		public UInt32 GetRecordsCount()
		{
			return (uint)m_vecData.Count;
		}

		public WeaponPropertyAddition GetRecordByIndex(UInt32 nIndex)
		{
			// Index 0 is the first row in document order, not Type 0.
			if (nIndex >= m_vecData.Count) return null;

			return (WeaponPropertyAddition)m_vecData[(int)(nIndex)];
		}

	    public WeaponPropertyAddition GetRecordByKey(byte key1)
	    {
	        if( m_mapKeyValues.ContainsKey(key1) )
	        {
	            return m_mapKeyValues[key1];
	        }
	        return null;
	    }
			}
}
