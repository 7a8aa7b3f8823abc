/*
 * Keeps named table objects in a dictionary and loads table data from Unity resources under the
 * table/ folder. A table's name is its class name: the generic methods use typeof(T).Name, and the
 * string overload resolves MobileClient.<name> by reflection. The string overload then creates the
 * instance and passes the TextAsset bytes to its Load method. Entries already in the dictionary
 * are returned before any loading.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MobileClient
{
    public class TableManager : IManager
    {
        private Dictionary<string, IBaseTable> m_dicTables = new Dictionary<string, IBaseTable>();

        public TableManager()
        {
        }

        public string GetManagerName()
        {
            return typeof(TableManager).Name;
        }

        public bool Init()
        {
            return true;
        }

        /// <summary>
        /// When nothing is stored under the class name, this creates and loads a new T. A false
        /// result from Load gives null.
        /// </summary>
        public T GetTable<T>() where T : class, IBaseTable, new()
        {
            string pClassName = typeof(T).Name;  //table_name

            if (m_dicTables.ContainsKey(pClassName))
            {
                return m_dicTables[pClassName] as T;
            }

            TextAsset table = Resources.Load("table/" + pClassName) as TextAsset;

            T pTable = new T();

            if (pTable != null && pTable.Load(table.bytes))
            {
                return pTable;
            }

            return null;
        }

        public IBaseTable GetTable(string strTableName)
        {
            if (m_dicTables.ContainsKey(strTableName))
            {
                return m_dicTables[strTableName];
            }

            // Type.GetType needs the namespace-qualified name, so strTableName must be the name of
            // a class inside MobileClient.
            Type tp = Type.GetType("MobileClient." + strTableName);

            IBaseTable pTable = (IBaseTable)Activator.CreateInstance(tp);

            if (pTable == null)
            {
                return null;
            }

            TextAsset table = Resources.Load("table/" + strTableName) as TextAsset;

            // Only a successful load is stored in the dictionary, but the instance is returned
            // either way.
            if (pTable.Load(table.bytes))
            {
                m_dicTables[strTableName] = pTable;
            }

            return pTable;
        }

        public void RemoveTable<T>() where T : IBaseTable
        {
            m_dicTables.Remove(typeof(T).Name);
        }

        public void RemoveTable(string strTablename)
        {
            m_dicTables.Remove(strTablename);
        }

        /// <summary>
        /// Returns 0 when the table is added and 1 when the name is already taken. An existing
        /// entry is never replaced.
        /// </summary>
        public int RegisterTable(string strTableName,IBaseTable refTable)
        {
            if (!m_dicTables.ContainsKey(strTableName))
            {
                m_dicTables[strTableName] = refTable;
            }
            else
            {
                return 1;// TABASE_ALREADY_REGISTED;
            }

            return 0;// TABLE_REGIST_SUCCEED;
        }

        public int RegisterTable<T>(T refTable) where T : IBaseTable
        {
            if (!m_dicTables.ContainsKey(typeof(T).Name))
            {
                m_dicTables[typeof(T).Name] = refTable;
            }
            else
            {
                return 1;// TABASE_ALREADY_REGISTED;
            }

            return 0;// TABLE_REGIST_SUCCEED;
        }
    }
}
