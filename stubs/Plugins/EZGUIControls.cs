// Stand-in for the EZ GUI controls: buttons with their input delegates and invoke-by-name, scroll list, UI manager.
using System;
using System.Reflection;
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS,
		RELEASE,
		TAP,
		MOVE,
		MOVE_OFF,
		RELEASE_OFF,
		DRAG,
		DRAG_CANCEL
	}

	public INPUT_EVENT evt;
	public RaycastHit hitInfo;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public interface IUIContainer
{
	void AddSubject(GameObject go);
	void RemoveSubject(GameObject go);
}

public class UIButton : AutoSpriteBase
{
	/// <summary>Scene wiring: the script and the name of its method called on whenToInvoke (a tap).</summary>
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	/// <summary>The button's label (found among its children at Start when not set).</summary>
	[HideInInspector]
	public SpriteText spriteText;
	public bool controlIsEnabled = true;
	protected IUIContainer container;
	EZInputDelegate mInputDelegate;

	public virtual void Start()
	{
		if (spriteText == null)
		{
			spriteText = GetComponentInChildren<SpriteText>();
		}
	}

	public void SetInputDelegate(EZInputDelegate del)
	{
		mInputDelegate = del;
	}

	/// <summary>
	/// A finger on this button, as EZ GUI delivers it: the input delegate gets the event (hitInfo.collider is this
	/// button's collider), then on whenToInvoke (TAP) methodToInvoke is called by name on scriptWithMethodToInvoke.
	/// False when the button cannot be pressed (inactive, destroyed or disabled).
	/// </summary>
	public bool Press(POINTER_INFO.INPUT_EVENT evt = POINTER_INFO.INPUT_EVENT.TAP)
	{
		if (this == null || !gameObject.activeInHierarchy || !controlIsEnabled)
		{
			return false;
		}
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = evt;
		Collider hit = GetComponent<Collider>();
		if (hit == null)
		{
			hit = gameObject.AddComponent<BoxCollider>();
		}
		object boxed = ptr.hitInfo;
		typeof(RaycastHit).GetProperty("collider").GetSetMethod(true).Invoke(boxed, new object[] { hit });
		ptr.hitInfo = (RaycastHit)boxed;
		if (mInputDelegate != null)
		{
			mInputDelegate(ref ptr);
		}
		if (evt == whenToInvoke && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
		{
			MethodInfo method = null;
			for (Type type = scriptWithMethodToInvoke.GetType(); method == null && type != null; type = type.BaseType)
			{
				method = type.GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			if (method == null)
			{
				Debug.LogError("Trying to Invoke method: " + scriptWithMethodToInvoke.GetType().Name + "." + methodToInvoke + " couldn't be called.");
				return false;
			}
			method.Invoke(scriptWithMethodToInvoke, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
		return true;
	}
}

public class UIScrollList : MonoBehaviour
{
	float mScrollPosition;

	public void ScrollListTo(float pos)
	{
		mScrollPosition = Mathf.Clamp01(pos);
	}

	public void ForceUpdate()
	{
	}
}

public class UIManager : MonoBehaviour
{
	static UIManager mInstance;
	public Camera rayCamera { get; set; }

	public static UIManager instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new GameObject("UIManager").AddComponent<UIManager>();
			}
			return mInstance;
		}
	}

	public void ReplaceCamera(int index, Camera cam)
	{
		if (index == 0)
		{
			rayCamera = cam;
		}
	}
}
