/*
 * Tweens a GameObject's local position or local scale toward a target over a set time, then
 * removes itself. The static helpers call Begin, which destroys older tweens of the same kind on
 * that object and adds a fresh component. Update waits out f_DelayTime, reads the start value on
 * its first running frame, and writes the eased value every frame.
 */
using UnityEngine;

//** 简单的移动/缩放补间（本地坐标），结束后自己移除
public class MiniItween : MonoBehaviour
{
	public enum EasingType
	{
		Linear,
		EaseOutCubic,
		EaseInOutQuint,
	}
	
	enum Kind
	{
		Move,
		Scale,
	}
	
	//开始前等待的时间
	public float f_DelayTime = 0f;
	
	Kind kind;
	Vector3 v3_From;
	Vector3 v3_To;
	float f_Time;
	float f_PassTime;
	bool b_Started = false;
	EasingType easingType;
	
	public static MiniItween MoveTo(GameObject go, Vector3 position, float time, EasingType easingType)
	{
		return Begin(go, Kind.Move, position, time, easingType);
	}
	
	public static MiniItween ScaleTo(GameObject go, Vector3 scale, float time)
	{
		return Begin(go, Kind.Scale, scale, time, EasingType.Linear);
	}
	
	public static MiniItween ScaleTo(GameObject go, Vector3 scale, float time, EasingType easingType)
	{
		return Begin(go, Kind.Scale, scale, time, easingType);
	}
	
	static MiniItween Begin(GameObject go, Kind kind, Vector3 to, float time, EasingType easingType)
	{
		//同一物体上同类的补间只留最新的
		foreach (MiniItween old in go.GetComponents<MiniItween>())
		{
			if (old.kind == kind)
			{
				Destroy(old);
			}
		}
		MiniItween tween = go.AddComponent<MiniItween>();
		tween.kind = kind;
		tween.v3_To = to;
		tween.f_Time = time;
		tween.easingType = easingType;
		return tween;
	}
	
	void Update()
	{
		if (f_DelayTime > 0f)
		{
			f_DelayTime -= Time.deltaTime;
			return;
		}
		if (!b_Started)
		{
			b_Started = true;
			// The start value is read after the delay, so a caller can set f_DelayTime on the
			// returned tween before its first Update.
			v3_From = kind == Kind.Move ? transform.localPosition : transform.localScale;
		}
		
		f_PassTime += Time.deltaTime;
		// A time of 0 or less finishes on the first running frame. Otherwise, for example, time 2
		// after 0.5 s gives t = 0.25.
		float t = f_Time > 0f ? Mathf.Clamp01(f_PassTime / f_Time) : 1f;
		Vector3 value = v3_From + (v3_To - v3_From) * Ease(t);
		if (kind == Kind.Move)
		{
			transform.localPosition = value;
		}
		else
		{
			transform.localScale = value;
		}
		
		if (t >= 1f)
		{
			Destroy(this);
		}
	}
	
	float Ease(float t)
	{
		switch (easingType)
		{
		case EasingType.EaseOutCubic:
			// Example: t 0.5 becomes -0.5, and -0.125 + 1 = 0.875.
			t = t - 1f;
			return t * t * t + 1f;
		case EasingType.EaseInOutQuint:
			t = t * 2f;
			if (t < 1f)
			{
				return 0.5f * t * t * t * t * t;
			}
			t = t - 2f;
			return 0.5f * (t * t * t * t * t + 2f);
		}
		return t;
	}
}
