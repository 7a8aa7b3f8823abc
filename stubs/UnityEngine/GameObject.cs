// Stand-in for UnityEngine.GameObject and Transform: the object tree (names, parents, paths, activation, positions as plain values).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mDontDestroyOnLoad;
		/// <summary>Outside the scene (a loaded prefab, or a clone being built): no messages, not found.</summary>
		internal bool mIsAsset;
		string mTag = "Untagged";

		public Transform transform { get; private set; }

		/// <summary>The object itself.</summary>
		public GameObject gameObject
		{
			get { return this; }
		}

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			mIsAsset = asset;
			transform = new Transform();
			transform.gameObject = this;
			mComponents.Add(transform);
			if (!asset)
			{
				Player.AddRoot(transform);
			}
		}

		public string tag
		{
			get { return mTag; }
			set { mTag = value ?? "Untagged"; }
		}

		public int layer { get; set; }

		public bool CompareTag(string tag)
		{
			return mTag == tag;
		}

		// ---- activation ----

		public bool activeSelf
		{
			get { return mActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.mParent)
				{
					if (!t.gameObject.mActiveSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>Unity 4's old switch: reads as activeInHierarchy, writes as SetActive.</summary>
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf == value || mDestroyed)
			{
				return;
			}
			bool before = activeInHierarchy;
			mActiveSelf = value;
			Player.ActivationChanged(this, before);
		}

		/// <summary>Sets this object and every object under it.</summary>
		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.SetActiveRecursively(state);
			}
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)Player.AddComponent(this, typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return Player.AddComponent(this, componentType);
		}

		public Component AddComponent(string className)
		{
			Type type = Player.FindType(className);
			if (type == null)
			{
				Debug.LogError("AddComponent: no script class named " + className);
				return null;
			}
			return Player.AddComponent(this, type);
		}

		internal Component Find(Type type)
		{
			foreach (Component c in mComponents)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		/// <summary>The first component of that type; a missing concrete one is added as a blank placeholder.</summary>
		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			// When Find returns null, the result of Player.AddPlaceholderComponent is returned,
			// where Unity returns null for a component that is not on the object.
			return Find(type) ?? Player.AddPlaceholderComponent(this, type);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in mComponents)
			{
				if (c is T)
				{
					list.Add((T)(object)c);
				}
			}
			return list.ToArray();
		}

		/// <summary>Depth first over this object and its active children; a missing concrete one is added to this object.</summary>
		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component GetComponentInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, false, found, true);
			// When nothing matches on this object or under it, the placeholder is added to this
			// object itself, not to a child; Unity returns null here.
			return found.Count > 0 ? found[0] : Player.AddPlaceholderComponent(this, type);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(typeof(T), includeInactive, found, false);
			T[] result = new T[found.Count];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (T)(object)found[i];
			}
			return result;
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found, false);
			return found.ToArray();
		}

		internal void Collect(Type type, bool includeInactive, List<Component> found, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component c in mComponents)
			{
				if (type.IsInstanceOfType(c))
				{
					found.Add(c);
					if (firstOnly)
					{
						return;
					}
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Collect(type, includeInactive, found, firstOnly);
				if (firstOnly && found.Count > 0)
				{
					return;
				}
			}
		}

		// ---- messages ----

		public void SendMessage(string methodName)
		{
			Player.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Player.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Player.SendMessage(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Player.SendMessage(this, methodName, value, true, options);
		}

		bool Broadcast(string methodName, object value)
		{
			bool received = Player.SendMessage(this, methodName, value, value != null, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.mActiveSelf)
				{
					received |= child.gameObject.Broadcast(methodName, value);
				}
			}
			return received;
		}

		// ---- finding ----

		/// <summary>
		/// The object of that name (or "a/b/c" path; "/a/b" from a root) anywhere in the scene, active ones first (Unity
		/// finds active ones only). A missing one is made as a blank placeholder at the root; for a path, the missing
		/// parts are made under the object found for the first part (or a new root of that name).
		/// </summary>
		public static GameObject Find(string name)
		{
			GameObject found = Player.FindInScene(name);
			if (found != null)
			{
				return found;
			}
			string path = name.Trim('/');
			int slash = path.IndexOf('/');
			if (slash < 0)
			{
				// In Unity, GameObject.Find returns null when no active object matches; here a
				// root object of that name is made and returned.
				return Player.MakePlaceholder(path, null);
			}
			string first = path.Substring(0, slash);
			GameObject root = Player.FindInScene(name[0] == '/' ? "/" + first : first) ?? Player.MakePlaceholder(first, null);
			return root.transform.Find(path.Substring(slash + 1)).gameObject;
		}
	}

	public partial class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		internal Transform mParent;
		Vector3 mLocalPosition = Vector3.zero;
		Quaternion mLocalRotation = Quaternion.identity;
		Vector3 mLocalScale = Vector3.one;

		internal Transform()
		{
		}

		// ---- the tree ----

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		/// <summary>Moves this object under parent (null: to the root), keeping its world place unless told not to.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if ((object)parent == (object)mParent)
			{
				return;
			}
			for (Transform t = parent; t != null; t = t.mParent)
			{
				if (t == this)
				{
					Debug.LogError("SetParent: " + name + " cannot go under itself");
					return;
				}
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			bool wasInScene = Player.InScene(gameObject);
			bool wasActive = wasInScene && gameObject.activeInHierarchy;
			if (mParent != null)
			{
				mParent.children.Remove(this);
			}
			else
			{
				Player.RemoveRoot(this);
			}
			mParent = parent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
			else if (wasInScene)
			{
				gameObject.mIsAsset = false;
				Player.AddRoot(this);
			}
			else
			{
				gameObject.mIsAsset = true;
			}
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
				mLocalScale = new Vector3(Div(worldScale.x, parentScale.x), Div(worldScale.y, parentScale.y), Div(worldScale.z, parentScale.z));
			}
			bool nowInScene = Player.InScene(gameObject);
			if (nowInScene && !wasInScene)
			{
				Player.EnterScene(gameObject);
			}
			else if (nowInScene)
			{
				Player.ActivationChanged(gameObject, wasActive);
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.mParent != null)
				{
					t = t.mParent;
				}
				return t;
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.mParent)
			{
				if (t == parent)
				{
					return true;
				}
			}
			return false;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		/// <summary>The child of that name, or the descendant at a path "a/b/c"; missing ones are made as blank placeholders.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				Transform next = t.FindDirect(part);
				if (next == null)
				{
					// Unity's Transform.Find returns null for a missing child; here each missing
					// step of the path is made under the last transform reached, so the call never
					// returns null.
					next = Player.MakePlaceholder(part, t).transform;
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		/// <summary>Find without placeholders (null when missing).</summary>
		internal Transform FindPath(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				t = t.FindDirect(part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		internal Transform FindDirect(string name)
		{
			foreach (Transform child in children)
			{
				if (child.gameObject.name == name)
				{
					return child;
				}
			}
			return null;
		}

		// ---- place ----

		public Vector3 localPosition
		{
			get { return mLocalPosition; }
			set { mLocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return mLocalRotation; }
			set { mLocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return mLocalScale; }
			set { mLocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return mLocalRotation.eulerAngles; }
			set { mLocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>The world scale, each axis the product of the scales above (rotations ignored).</summary>
		public Vector3 lossyScale
		{
			get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		/// <summary>From this object's local space to world space (scale, then rotation, then position, up the chain).</summary>
		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, point);
			return mParent == null ? p : mParent.TransformPoint(p);
		}

		public Vector3 TransformPoint(float x, float y, float z)
		{
			return TransformPoint(new Vector3(x, y, z));
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = mParent == null ? point : mParent.InverseTransformPoint(point);
			Vector3 v = Quaternion.Inverse(mLocalRotation) * (p - mLocalPosition);
			return new Vector3(Div(v.x, mLocalScale.x), Div(v.y, mLocalScale.y), Div(v.z, mLocalScale.z));
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
			{
				mLocalRotation = mLocalRotation * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		/// <summary>Unity 4's old call: turns about a local axis by an angle in radians.</summary>
		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			mLocalRotation = mLocalRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position, Vector3.up);
		}

		public void LookAt(Transform target, Vector3 worldUp)
		{
			LookAt(target.position, worldUp);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 1e-12f)
			{
				rotation = Quaternion.LookRotation(direction, worldUp);
			}
		}

		/// <summary>The path of this object from its root, "a/b/c".</summary>
		internal string Path
		{
			get { return mParent == null ? gameObject.name : mParent.Path + "/" + gameObject.name; }
		}

		internal void CopyPlace(Transform from)
		{
			mLocalPosition = from.mLocalPosition;
			mLocalRotation = from.mLocalRotation;
			mLocalScale = from.mLocalScale;
		}
	}
}
