// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Invoke, coroutines, messages by name).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public partial class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject == null ? null : gameObject.transform; }
		}

		/// <summary>A component's name is its object's name.</summary>
		public override string name
		{
			get { return gameObject == null ? base.name : gameObject.name; }
			set
			{
				if (gameObject == null)
				{
					base.name = value;
				}
				else
				{
					gameObject.name = value;
				}
			}
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return gameObject.CompareTag(tag);
		}

		/// <summary>
		/// GetComponent and GetComponentInChildren go through GameObject, which puts a blank
		/// placeholder on the object when nothing matches. Unity returns null there, so a null
		/// check after these calls does not catch a missing component in this stub.
		/// </summary>
		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public Component GetComponentInChildren(Type type)
		{
			return gameObject.GetComponentInChildren(type);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return gameObject.GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return gameObject.GetComponentsInChildren(type, includeInactive);
		}

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			gameObject.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, value, options);
		}
	}

	public partial class Behaviour : Component
	{
		internal bool mEnabled = true;

		/// <summary>Switching a script calls its OnEnable/OnDisable (when its object is active).</summary>
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled != value)
				{
					mEnabled = value;
					Player.EnabledChanged(this);
				}
			}
		}
	}

	public partial class MonoBehaviour : Behaviour
	{
		// the life of a script in the scene (see Player)
		internal bool mRegistered;
		internal bool mAwoken;
		internal bool mStarted;
		/// <summary>OnEnable has been called and OnDisable not since: the script runs (Update etc.).</summary>
		internal bool mRunning;
		/// <summary>Added inside Player.Build: waits for the builder to finish before placeholders and Awake.</summary>
		internal bool mPending;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// ---- Invoke: calls by name after game time (follows Time.timeScale) ----

		public void Invoke(string methodName, float time)
		{
			Player.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Player.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Player.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Player.CancelInvoke(this, methodName);
		}

		// ---- coroutines ----

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Player.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null, false);
		}

		Coroutine StartCoroutine(string methodName, object value, bool hasValue)
		{
			object result = Player.CallByName(this, methodName, value, hasValue);
			IEnumerator routine = result as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Player.StartCoroutine(this, routine, methodName);
		}

		/// <summary>Stops the coroutines started by that method name.</summary>
		public void StopCoroutine(string methodName)
		{
			Player.StopCoroutines(this, c => c.mMethodName == methodName);
		}
	}
}
