// Stand-in for the iTween plug-in: each call adds an iTween component that runs its tween in game time (linear easing).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// These values are kept only as names. No easetype argument is read, so every tween runs
	/// linearly, unlike iTween, which shapes progress by the chosen curve.
	/// </summary>
	public enum EaseType
	{
		easeInBack,
		easeInOutSine,
		easeOutBack,
		easeOutSine,
		linear,
		spring
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	enum Kind
	{
		MoveTo,
		MoveBy,
		ScaleTo,
		RotateAdd,
		ColorTo,
		ValueTo,
		ShakePosition
	}

	Kind mKind;
	Hashtable mArgs;
	float mTime;
	float mDelay;
	bool mIgnoreTimeScale;
	bool mIsLocal;
	LoopType mLoopType;
	bool mStarted;
	bool mReverse;
	float mRunning;
	float mLastRealTime = -1f;
	Vector3 mVecFrom;
	Vector3 mVecTo;
	Color[] mColorFrom;
	Color mColorTo;
	Renderer[] mRenderers;
	object mValueFrom;
	object mValueTo;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.ScaleTo, args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Kind.ScaleTo, Hash("scale", scale, "time", time)); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, Kind.RotateAdd, args); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.ColorTo, args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.ValueTo, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.ShakePosition, args); }

	/// <summary>Moves a value towards a target by a share of the gap each second (no component).</summary>
	public static float FloatUpdate(float currentValue, float targetValue, float speed)
	{
		return currentValue + (targetValue - currentValue) * speed * Time.deltaTime;
	}

	/// <summary>Stops every tween on the object.</summary>
	public static void Stop(GameObject target)
	{
		Stop(target, "");
	}

	/// <summary>Stops the tweens on the object whose kind starts with type ("ScaleTo", "Color", ...).</summary>
	public static void Stop(GameObject target, string type)
	{
		if (target == null)
		{
			return;
		}
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (tween.mKind.ToString().StartsWith(type, StringComparison.OrdinalIgnoreCase))
			{
				tween.Dispose();
			}
		}
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null)
		{
			return;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.mKind = kind;
		tween.mArgs = args;
		tween.mDelay = GetFloat(args, "delay", 0f);
		tween.mTime = GetFloat(args, "time", 1f);
		tween.mIgnoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.mIsLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.mLoopType = args.Contains("looptype") ? ParseLoopType(args["looptype"]) : LoopType.none;
	}

	static LoopType ParseLoopType(object value)
	{
		if (value is LoopType)
		{
			return (LoopType)value;
		}
		return (LoopType)Enum.Parse(typeof(LoopType), value.ToString(), true);
	}

	static float GetFloat(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		if (mArgs == null)
		{
			return;
		}
		float dt = DeltaTime();
		if (!mStarted)
		{
			mDelay -= dt;
			if (mDelay > 0f)
			{
				return;
			}
			TweenStart();
			dt = 0f;
		}
		if (mArgs == null)
		{
			return;
		}
		mRunning += dt;
		float t = mTime <= 0f ? 1f : Mathf.Clamp01(mRunning / mTime);
		Apply(mReverse ? 1f - t : t);
		CallBack("onupdate", mKind == Kind.ValueTo ? CurrentValue(mReverse ? 1f - t : t) : Arg("onupdateparams"));
		if (t >= 1f && mArgs != null)
		{
			CallBack("oncomplete", Arg("oncompleteparams"));
			if (mArgs == null)
			{
				return;
			}
			if (mLoopType == LoopType.none)
			{
				Dispose();
			}
			else
			{
				mRunning = 0f;
				if (mLoopType == LoopType.pingPong)
				{
					mReverse = !mReverse;
				}
			}
		}
	}

	float DeltaTime()
	{
		if (!mIgnoreTimeScale)
		{
			return Time.deltaTime;
		}
		float now = Time.realtimeSinceStartup;
		float dt = mLastRealTime < 0f ? 0f : now - mLastRealTime;
		mLastRealTime = now;
		return dt;
	}

	void TweenStart()
	{
		mStarted = true;
		// a newer tween of the same kind replaces a running one on this object, unless it is the same tween again
		// (as when started every frame); value tweens never clash
		if (mKind != Kind.ValueTo)
		{
			foreach (iTween other in GetComponents<iTween>())
			{
				if (other != this && other.mStarted && other.mKind == mKind && other.mArgs != null)
				{
					if (SameArgs(other.mArgs, mArgs))
					{
						Dispose();
						return;
					}
					other.Dispose();
				}
			}
		}
		Transform tr = transform;
		switch (mKind)
		{
			case Kind.MoveTo:
			case Kind.ShakePosition:
				mVecFrom = mIsLocal ? tr.localPosition : tr.position;
				mVecTo = mKind == Kind.MoveTo ? Target("position", mVecFrom) : Target("amount", Vector3.zero);
				break;
			case Kind.MoveBy:
				mVecFrom = mIsLocal ? tr.localPosition : tr.position;
				mVecTo = mVecFrom + Target("amount", Vector3.zero);
				break;
			case Kind.ScaleTo:
				mVecFrom = tr.localScale;
				mVecTo = Target("scale", mVecFrom);
				break;
			case Kind.RotateAdd:
				mVecFrom = mIsLocal ? tr.localEulerAngles : tr.eulerAngles;
				mVecTo = mVecFrom + Target("amount", Vector3.zero);
				break;
			case Kind.ColorTo:
				mRenderers = GetComponentsInChildren<Renderer>();
				mColorFrom = new Color[mRenderers.Length];
				for (int i = 0; i < mRenderers.Length; i++)
				{
					mColorFrom[i] = mRenderers[i].material.color;
				}
				Color start = mRenderers.Length > 0 ? mColorFrom[0] : Color.white;
				mColorTo = mArgs.Contains("color") ? (Color)mArgs["color"] : new Color(
					GetFloat(mArgs, "r", start.r), GetFloat(mArgs, "g", start.g), GetFloat(mArgs, "b", start.b), GetFloat(mArgs, "a", start.a));
				break;
			case Kind.ValueTo:
				mValueFrom = CleanNumber(mArgs["from"]);
				mValueTo = CleanNumber(mArgs["to"]);
				break;
		}
		if (mArgs.Contains("speed") && !mArgs.Contains("time"))
		{
			float speed = GetFloat(mArgs, "speed", 1f);
			float distance = mKind == Kind.ValueTo && mValueFrom is float ? Math.Abs((float)mValueTo - (float)mValueFrom) : (mVecTo - mVecFrom).magnitude;
			mTime = speed > 0f ? distance / speed : 0f;
		}
		CallBack("onstart", Arg("onstartparams"));
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count)
		{
			return false;
		}
		foreach (DictionaryEntry entry in b)
		{
			if (!a.Contains(entry.Key) || !Equals(a[entry.Key], entry.Value))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>The end vector: from a Vector3 or Transform under key, else from "x"/"y"/"z" (each defaulting to the start, or to 0 for amounts).</summary>
	Vector3 Target(string key, Vector3 current)
	{
		if (mArgs.Contains(key))
		{
			object value = mArgs[key];
			if (value is Transform)
			{
				Transform other = (Transform)value;
				if (key == "scale")
				{
					return other.localScale;
				}
				return mIsLocal ? other.localPosition : other.position;
			}
			return (Vector3)value;
		}
		return new Vector3(GetFloat(mArgs, "x", current.x), GetFloat(mArgs, "y", current.y), GetFloat(mArgs, "z", current.z));
	}

	static object CleanNumber(object value)
	{
		if (value is int || value is double || value is long || value is uint)
		{
			return Convert.ToSingle(value);
		}
		return value;
	}

	void Apply(float t)
	{
		Transform tr = transform;
		switch (mKind)
		{
			case Kind.MoveTo:
			case Kind.MoveBy:
				SetPosition(tr, Vector3.Lerp(mVecFrom, mVecTo, t));
				break;
			case Kind.ShakePosition:
				// The offset keeps its full random range until the last frame, unlike iTween,
				// whose shake shrinks as the tween nears its end.
				Vector3 shake = t >= 1f ? Vector3.zero : new Vector3(
					UnityEngine.Random.Range(-mVecTo.x, mVecTo.x), UnityEngine.Random.Range(-mVecTo.y, mVecTo.y), UnityEngine.Random.Range(-mVecTo.z, mVecTo.z));
				SetPosition(tr, mVecFrom + shake);
				break;
			case Kind.ScaleTo:
				tr.localScale = Vector3.Lerp(mVecFrom, mVecTo, t);
				break;
			case Kind.RotateAdd:
				if (mIsLocal)
				{
					tr.localEulerAngles = Vector3.Lerp(mVecFrom, mVecTo, t);
				}
				else
				{
					tr.eulerAngles = Vector3.Lerp(mVecFrom, mVecTo, t);
				}
				break;
			case Kind.ColorTo:
				for (int i = 0; i < mRenderers.Length; i++)
				{
					if (mRenderers[i] != null)
					{
						mRenderers[i].material.color = Color.Lerp(mColorFrom[i], mColorTo, t);
					}
				}
				break;
		}
	}

	void SetPosition(Transform tr, Vector3 position)
	{
		if (mIsLocal)
		{
			tr.localPosition = position;
		}
		else
		{
			tr.position = position;
		}
	}

	/// <summary>The ValueTo value at t, of the type of "from" (float, Vector3, Vector2, Color or Rect).</summary>
	object CurrentValue(float t)
	{
		if (mValueFrom is float)
		{
			return Mathf.Lerp((float)mValueFrom, Convert.ToSingle(mValueTo), t);
		}
		if (mValueFrom is Vector3)
		{
			return Vector3.Lerp((Vector3)mValueFrom, (Vector3)mValueTo, t);
		}
		if (mValueFrom is Vector2)
		{
			return Vector2.Lerp((Vector2)mValueFrom, (Vector2)mValueTo, t);
		}
		if (mValueFrom is Color)
		{
			return Color.Lerp((Color)mValueFrom, (Color)mValueTo, t);
		}
		if (mValueFrom is Rect)
		{
			Rect a = (Rect)mValueFrom;
			Rect b = (Rect)mValueTo;
			return new Rect(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.width, b.width, t), Mathf.Lerp(a.height, b.height, t));
		}
		return mValueTo;
	}

	object Arg(string key)
	{
		return mArgs.Contains(key) ? mArgs[key] : null;
	}

	/// <summary>Sends the named callback to its target (default: this object); SendMessage hands a float to an int receiver.</summary>
	void CallBack(string key, object value)
	{
		string method = Arg(key) as string;
		if (string.IsNullOrEmpty(method))
		{
			return;
		}
		GameObject target = Arg(key + "target") as GameObject;
		if (target == null)
		{
			target = gameObject;
		}
		if (value == null)
		{
			target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Dispose()
	{
		mArgs = null;
		Destroy(this);
	}
}
