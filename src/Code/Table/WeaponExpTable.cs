/*
 * Loads level experience rows from XML with root WeaponExpTable and WeaponExp elements that carry
 * Level, Exp and ExpSUM attributes. Each row is kept in a list in document order, for index
 * access, and in a dictionary keyed by Level. A later row with the same Level replaces the
 * dictionary entry, while both rows stay in the list.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace MobileClient
{
	public class WeaponExp
	{
		public byte Level;
		public uint Exp;
		public uint ExpSUM;
	}

	public class WeaponExpTable : IBaseTable
	{
		private string m_strFileName;
		private Dictionary<byte, WeaponExp> m_mapKeyValues = new Dictionary<byte, WeaponExp>();
		private ArrayList m_vecData = new ArrayList();

		public WeaponExpTable() { m_strFileName = string.Empty; }

		private bool __Load(XmlDocument xmlDoc)
		{
			XmlNodeList nodeList = xmlDoc.SelectNodes("/WeaponExpTable/WeaponExp");
			if (nodeList == null) return false;

			foreach (XmlNode nodeRow in nodeList)
			{
				WeaponExp data = new WeaponExp();

				// A missing attribute throws on .Value. A Level outside 0 to 255 makes
				// Convert.ToByte throw OverflowException.
				data.Level = Convert.ToByte(nodeRow.Attributes["Level"].Value);
				data.Exp = Convert.ToUInt32(nodeRow.Attributes["Exp"].Value);
				data.ExpSUM = Convert.ToUInt32(nodeRow.Attributes["ExpSUM"].Value);

				m_vecData.Add(data);
		        m_mapKeyValues[data.Level] = data;
			}

			return true;
		}

		public bool Load(string strPath)
		{
			if (!File.Exists(strPath))
			{
				return false;
			}

			// The path is kept only for file loads, so ReLoad returns false for a table filled
			// only from a byte buffer.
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

		/// <summary>
		/// nIndex is unsigned, so the single upper check covers every out-of-range index.
		/// </summary>
		public WeaponExp GetRecordByIndex(UInt32 nIndex)
		{
			if (nIndex >= m_vecData.Count) return null;

			return (WeaponExp)m_vecData[(int)(nIndex)];
		}

	    public WeaponExp GetRecordByKey(byte key1)
	    {
	        if( m_mapKeyValues.ContainsKey(key1) )
	        {
	            return m_mapKeyValues[key1];
	        }
	        return null;
	    }
			}
}
