// Stand-in for UnityEngine.Camera: the cameras in the scene and a plain orthographic mapping between screen and world.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Every camera is orthographic, unrotated and looks along +z: world x/y map linearly onto its viewport
	/// (orthographicSize is half the viewport's height in world units); z is the distance in front of it.
	/// </summary>
	public class Camera : Behaviour
	{
		static readonly List<Camera> mCameras = new List<Camera>();

		public float orthographicSize { get; set; } = 120f;

		/// <summary>The part of the screen drawn into, in 0..1 screen units.</summary>
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public RenderTexture targetTexture { get; set; }

		public Camera()
		{
			mCameras.Add(this);
		}

		/// <summary>The first enabled camera tagged "MainCamera" (a blank one is made if the scene has none).</summary>
		public static Camera main
		{
			get
			{
				Camera found = null;
				mCameras.RemoveAll(c => c == null);
				foreach (Camera camera in mCameras)
				{
					if (camera.gameObject != null && camera.gameObject.tag == "MainCamera")
					{
						if (camera.enabled && camera.gameObject.activeInHierarchy)
						{
							return camera;
						}
						if (found == null)
						{
							found = camera;
						}
					}
				}
				if (found == null)
				{
					GameObject placeholder = new GameObject("Main Camera");
					placeholder.tag = "MainCamera";
					found = placeholder.AddComponent<Camera>();
				}
				return found;
			}
		}

		public static Camera mainCamera
		{
			get { return main; }
		}

		float PixelX { get { return rect.x * Screen.width; } }
		float PixelY { get { return rect.y * Screen.height; } }
		float PixelWidth { get { return rect.width * Screen.width; } }
		float PixelHeight { get { return rect.height * Screen.height; } }
		float HalfHeight { get { return orthographicSize; } }
		float HalfWidth { get { return PixelHeight == 0f ? 0f : orthographicSize * PixelWidth / PixelHeight; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(0.5f + (position.x - eye.x) / (2f * HalfWidth), 0.5f + (position.y - eye.y) / (2f * HalfHeight), position.z - eye.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x - 0.5f) * 2f * HalfWidth, eye.y + (position.y - 0.5f) * 2f * HalfHeight, eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 viewport = WorldToViewportPoint(position);
			return new Vector3(PixelX + viewport.x * PixelWidth, PixelY + viewport.y * PixelHeight, viewport.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 viewport = new Vector3((position.x - PixelX) / PixelWidth, (position.y - PixelY) / PixelHeight, position.z);
			return ViewportToWorldPoint(viewport);
		}

		/// <summary>A ray along +z from the camera's plane through that screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
		}
	}
}
