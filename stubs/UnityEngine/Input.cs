// Stand-in for UnityEngine.Input: mouse, touches and location as plain state that the host or a test sets; no device.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0,
		O = 111
	}

	public enum LocationServiceStatus
	{
		Stopped,
		Initializing,
		Running,
		Failed
	}

	public struct LocationInfo
	{
		public float latitude;
		public float longitude;
	}

	/// <summary>
	/// The device's position as the host or a test sets it (devicePosition): a started service runs with it at once;
	/// without one there is no location device and a started service fails.
	/// </summary>
	public class LocationService
	{
		public LocationInfo? devicePosition;

		public LocationServiceStatus status { get; private set; }

		public LocationInfo lastData { get; private set; }

		public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
		{
			if (devicePosition == null)
			{
				status = LocationServiceStatus.Failed;
				return;
			}
			lastData = devicePosition.Value;
			status = LocationServiceStatus.Running;
		}

		public void Stop()
		{
			status = LocationServiceStatus.Stopped;
		}
	}

	/// <summary>
	/// The host or a test sets mousePosition, mouseButtons (held now) and touches before a frame; the
	/// "Down"/"Up" queries compare the held state with the one seen in the last frame that asked.
	/// </summary>
	public static class Input
	{
		/// <summary>The pointer, in screen pixels (origin bottom left).</summary>
		public static Vector3 mousePosition;

		/// <summary>Which mouse buttons (0 left, 1 right, 2 middle) are held down now.</summary>
		public static readonly bool[] mouseButtons = new bool[3];

		/// <summary>The touches of this frame, phases included.</summary>
		public static Touch[] touches = new Touch[0];

		static readonly LocationService mLocation = new LocationService();
		static readonly bool[] mSeen = new bool[3];
		static readonly bool[] mSeenBefore = new bool[3];
		static int mFrame = -1;

		public static LocationService location
		{
			get { return mLocation; }
		}

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetMouseButton(int button)
		{
			return mouseButtons[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			Observe();
			return mSeen[button] && !mSeenBefore[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			Observe();
			return !mSeen[button] && mSeenBefore[button];
		}

		/// <summary>There is no keyboard.</summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		/// <summary>Back to no input (for Player.Reset).</summary>
		internal static void Reset()
		{
			mousePosition = Vector3.zero;
			touches = new Touch[0];
			for (int i = 0; i < mouseButtons.Length; i++)
			{
				mouseButtons[i] = false;
				mSeen[i] = false;
				mSeenBefore[i] = false;
			}
			mFrame = -1;
			mLocation.Stop();
			mLocation.devicePosition = null;
			TouchScreenKeyboard.typedText = null;
		}

		static void Observe()
		{
			if (Time.frameCount != mFrame)
			{
				mFrame = Time.frameCount;
				for (int i = 0; i < mSeen.Length; i++)
				{
					mSeenBefore[i] = mSeen[i];
					mSeen[i] = mouseButtons[i];
				}
			}
		}
	}
}
