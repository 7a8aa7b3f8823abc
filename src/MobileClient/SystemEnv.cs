/*
 * Keeps one process-wide registry of IManager objects keyed by string, reached through
 * GetInstance. Init creates a TableManager, initializes it and stores it under the name it
 * reports. The generic methods key by the type argument's class name, while the IManager overloads
 * key by GetManagerName, so GetManager<T> finds a manager only when those two strings match.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MobileClient
{
    public class SystemEnv
    {
        private SystemEnv()
        {
            m_mapMgrs = new Dictionary<string, IManager>();
        }

        static private SystemEnv ms_Instance = null;
        static private object m_objLock = new object();
        /// <summary>
        /// The outer null test skips the lock once the instance exists; the inner test stops two
        /// threads that both passed the outer test from each building an instance.
        /// </summary>
        static public SystemEnv GetInstance()
        {
            if (ms_Instance == null)
            {
                lock (m_objLock)
                {
                    if (ms_Instance == null)
                    {
                        ms_Instance = new SystemEnv();
                    }
                }
            }

            return ms_Instance;
        }

        Dictionary<string, IManager> m_mapMgrs;

        /// <summary>
        /// Returns false and registers nothing if TableManager.Init fails. A repeated call replaces
        /// the stored entry instead of refusing the duplicate as RegisterMgr does.
        /// </summary>
        public bool Init()
        {
            // 注册管理器
            TableManager tbMgr = new TableManager();
            if (tbMgr != null && tbMgr.Init())
            {
                m_mapMgrs[tbMgr.GetManagerName()] = tbMgr;
            }
            else
            {
                UnityEngine.Debug.LogError("创建或者初始化tablemanager失败");
                return false;
            }

            return true;
        }

        public T GetManager<T>() where T : class,IManager
        {
            if (m_mapMgrs.ContainsKey(typeof(T).Name))
            {
                return m_mapMgrs[typeof(T).Name] as T;
            }


            return null;
        }

        /// <summary>
        /// Keys by the static type argument, so a manager passed as a base or interface type is
        /// stored under that name. When the key is already taken, the existing entry stays and the
        /// call returns false.
        /// </summary>
        public bool RegisterMgr<T>(T refMgr) where T : class, IManager
        {
            if (refMgr == null)
            {
                return false;
            }

            if (!m_mapMgrs.ContainsKey(typeof(T).Name))
            {
                m_mapMgrs[typeof(T).Name] = refMgr;
                return true;
            }

            return false;
        }

        public bool RegisterMgr(IManager refMgr)
        {
            if (refMgr != null && !m_mapMgrs.ContainsKey(refMgr.GetManagerName()))
            {
                m_mapMgrs[refMgr.GetManagerName()] = refMgr;
                return true;
            }

            return false;
        }


        public bool UnRegisterMgr<T>() where T : class, IManager
        {
            return UnRegisterMgr(typeof(T).Name);
        }

        public bool UnRegisterMgr(IManager refMgr)
        {
            if (refMgr != null)
            {
                return UnRegisterMgr(refMgr.GetManagerName());
            }

            return false;
        }

        public bool UnRegisterMgr(string strMgrname)
        {
            if (m_mapMgrs.ContainsKey(strMgrname))
            {
                m_mapMgrs.Remove(strMgrname);
                return true;
            }

            return false;
        }
    }
}
