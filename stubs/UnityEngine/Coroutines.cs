// Stand-in for UnityEngine's yield instructions: Coroutine, WaitForSeconds, WaitForFixedUpdate, WaitForEndOfFrame,
// CustomYieldInstruction and AsyncOperation. Player resumes the coroutines; see Player.ReadyToResume for what each waits for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal string mMethodName;
		internal IEnumerator mRoot;
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWait;
		internal int mWaitFrame;
		internal int mWaitFixedStep;
		internal float mWaitUntil;
		internal bool mDone;

		internal Coroutine()
		{
		}
	}

	/// <summary>Waits this many seconds of game time (Time.time, so it follows Time.timeScale).</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;

		public WaitForSeconds(float seconds)
		{
			mSeconds = seconds;
		}
	}

	/// <summary>Waits for the next fixed step.</summary>
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>Waits for the end of this frame (after LateUpdate).</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>
	/// A yield that waits while keepWaiting is true (checked once a frame). Stand-ins with their own waits derive from it.
	/// Any other yielded object with a public bool isDone property (WWW, AsyncOperation) waits until isDone.
	/// </summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public void Reset()
		{
		}
	}

	/// <summary>A level loading in the background (Application.LoadLevelAsync): the level comes in at the end of a frame
	/// after the one that asked, once allowSceneActivation is true; until then progress stays at 0.9.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal string mLevel;
		internal int mFrame;

		public bool isDone { get; internal set; }

		public float progress { get; internal set; }

		public bool allowSceneActivation { get; set; } = true;
	}
}
