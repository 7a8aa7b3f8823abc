/*
 * Loads cost rows from XML with root WeaponLotteryCostTable and WeaponLotteryCost elements that
 * carry Type, Num and Cost. Rows are kept in document order in a list and in a dictionary keyed by
 * the pair (Type, Num). Each pair has one dictionary entry, and a repeated pair keeps its last
 * row.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace MobileClient
{
	public class WeaponLotteryCost
	{
		public int Type;
		public int Num;
		public short Cost;
	}

	public class WeaponLotteryCostTable : IBaseTable
	{
		private string m_strFileName;
		/// <summary>
		/// The ComplexKeyComparer2 is needed because ComplexKey2 has no value equality of its own.
		/// Without it, the fresh key built in GetRecordByKey would never match a stored one.
		/// </summary>
		private Dictionary<ComplexKey2<int,int>, WeaponLotteryCost> m_mapKeyValues = new Dictionary<ComplexKey2<int,int>, WeaponLotteryCost>( new ComplexKeyComparer2<int,int>() );
		private ArrayList m_vecData = new ArrayList();

		public WeaponLotteryCostTable() { m_strFileName = string.Empty; }

		private bool __Load(XmlDocument xmlDoc)
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/WeaponLotteryCostTable/WeaponLotteryCost");
			if (nodeList == null) return false;

			foreach (XmlNode nodeRow in nodeList)
			{
				WeaponLotteryCost data = new WeaponLotteryCost();

				data.Type = Convert.ToInt32(nodeRow.Attributes["Type"].Value);
				data.Num = Convert.ToInt32(nodeRow.Attributes["Num"].Value);
				// Cost is parsed as a 16-bit short, so values outside -32768 to 32767 throw
				// OverflowException.
				data.Cost = Convert.ToInt16(nodeRow.Attributes["Cost"].Value);

				m_vecData.Add(data);
		        m_mapKeyValues[new ComplexKey2<int,int>(data.Type,data.Num)] = data;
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

		public WeaponLotteryCost GetRecordByIndex(UInt32 nIndex)
		{
			if (nIndex >= m_vecData.Count) return null;

			return (WeaponLotteryCost)m_vecData[(int)(nIndex)];
		}

	    public WeaponLotteryCost GetRecordByKey(int key1,int key2)
	    {
	        // Example: GetRecordByKey(1, 10) finds the row whose Type is 1 and Num is 10, matched
	        // by component values rather than by key instance.
	        ComplexKey2<int,int> cKey = new ComplexKey2<int,int>(key1,key2);
	        if( m_mapKeyValues.ContainsKey(cKey) )
	        {
	            return m_mapKeyValues[cKey];
	        }
	        return null;
	    }
			}
}
