// Stand-in for UnityEngine.Object: the base of every engine object (names, ids, Destroy, Instantiate, "destroyed equals null").
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Object
	{
		static int sNextId;

		int mId = ++sNextId;
		string mName = "";

		/// <summary>Set once the object is really destroyed (end of the frame after Destroy, or DestroyImmediate).</summary>
		internal bool mDestroyed;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		public int GetInstanceID()
		{
			return mId;
		}

		internal void NewId()
		{
			mId = ++sNextId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>Reference equality; a destroyed object also equals null.</summary>
		public override bool Equals(object other)
		{
			if (other == null)
			{
				return mDestroyed;
			}
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.mDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		/// <summary>Destroys the object at the end of the frame (a GameObject with its children and components).</summary>
		public static void Destroy(Object obj)
		{
			Player.DestroyLater(obj, -1f);
		}

		/// <summary>Destroys the object after t seconds of game time.</summary>
		public static void Destroy(Object obj, float t)
		{
			Player.DestroyLater(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			Player.DestroyNow(obj);
		}

		/// <summary>Keeps the object's root through Application.LoadLevel.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if ((object)go != null)
			{
				go.transform.root.gameObject.mDontDestroyOnLoad = true;
			}
		}

		public static Object Instantiate(Object original)
		{
			return Player.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Player.Clone(original, position, rotation);
		}

		/// <summary>The first live component (or object) of that type on an active object.</summary>
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length == 0 ? null : all[0];
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Player.SceneObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component c in go.mComponents)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			return found.ToArray();
		}

		/// <summary>A copy of this object for Instantiate (engine objects other than GameObjects and components).</summary>
		internal virtual Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.NewId();
			copy.mDestroyed = false;
			return copy;
		}

		/// <summary>What Destroy does to this object (GameObject and Component do more).</summary>
		internal virtual void DestroyNow()
		{
			mDestroyed = true;
		}
	}
}
