// Stand-in for UnityEngine's physics: Collider (Box, Sphere, Capsule), Rigidbody, Physics.Raycast and LayerMask.
// Colliders are axis-aligned world boxes; Player checks trigger overlaps each fixed step. Rigidbodies hold values only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }

		/// <summary>The Rigidbody on this object or the nearest one above it.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = (Rigidbody)t.gameObject.Find(typeof(Rigidbody));
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}

		/// <summary>The world box around the collider's local box (center, size).</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 center = LocalCenter, half = LocalSize * 0.5f;
				Bounds box = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
					box.Encapsulate(transform.TransformPoint(center + corner));
				}
				return box;
			}
		}

		internal abstract Vector3 LocalCenter { get; }
		internal abstract Vector3 LocalSize { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		/// <summary>0, 1, 2: the capsule's length along x, y, z.</summary>
		public int direction { get; set; } = 1;

		internal override Vector3 LocalCenter { get { return center; } }

		internal override Vector3 LocalSize
		{
			get
			{
				Vector3 size = Vector3.one * (radius * 2f);
				size[direction] = Math.Max(height, radius * 2f);
				return size;
			}
		}
	}

	/// <summary>A body that is not kinematic and uses gravity falls (Player moves it each fixed step); no collisions.</summary>
	public class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public Vector3 velocity { get; set; }
	}

	public struct LayerMask
	{
		static readonly string[] mBuiltIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		static readonly List<string> mUser = new List<string>();

		int mMask;

		public int value
		{
			get { return mMask; }
			set { mMask = value; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.mMask;
		}

		public static implicit operator LayerMask(int mask)
		{
			LayerMask m = new LayerMask();
			m.mMask = mask;
			return m;
		}

		/// <summary>Unity's built-in layers, and user layers numbered from 8 in the order first asked for (no project settings ship).</summary>
		public static int NameToLayer(string layerName)
		{
			int builtIn = Array.IndexOf(mBuiltIn, layerName);
			if (builtIn >= 0 && layerName.Length > 0)
			{
				return builtIn;
			}
			int user = mUser.IndexOf(layerName);
			if (user < 0)
			{
				if (mUser.Count >= 24 || string.IsNullOrEmpty(layerName))
				{
					return -1;
				}
				mUser.Add(layerName);
				user = mUser.Count - 1;
			}
			return 8 + user;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>One fixed step of the falling bodies: gravity speeds them up, their speed moves them.</summary>
		internal static void MoveBodies(float dt)
		{
			foreach (GameObject go in Player.SceneObjects())
			{
				Rigidbody body = (Rigidbody)go.Find(typeof(Rigidbody));
				if (body == null || !go.activeInHierarchy)
				{
					continue;
				}
				if (body.isKinematic)
				{
					body.velocity = Vector3.zero;
					continue;
				}
				if (body.useGravity)
				{
					body.velocity += gravity * dt;
				}
				go.transform.position += body.velocity * dt;
			}
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
		}

		/// <summary>The nearest enabled collider on an active object, in a layer of the mask, whose world box the ray enters.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			RaycastHit hit;
			return Raycast(new Ray(origin, direction), out hit, distance, DefaultRaycastLayers);
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
		{
			return RaycastAll(new Ray(origin, direction), distance, DefaultRaycastLayers);
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance)
		{
			return RaycastAll(ray, distance, DefaultRaycastLayers);
		}

		/// <summary>All hits, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider collider in Player.Colliders())
			{
				int layer = collider.gameObject.layer;
				if (layer < 0 || layer > 31 || (layerMask & (1 << layer)) == 0)
				{
					continue;
				}
				float d;
				if (collider.bounds.IntersectRay(ray, out d) && d <= distance)
				{
					RaycastHit hit = new RaycastHit();
					hit.collider = collider;
					hit.distance = d;
					hit.point = ray.GetPoint(d);
					hit.normal = -ray.direction;
					hits.Add(hit);
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
	}

	public sealed partial class GameObject
	{
		/// <summary>The object's collider (a blank BoxCollider is added if it has none).</summary>
		public Collider collider
		{
			get { return (Collider)Find(typeof(Collider)) ?? AddComponent<BoxCollider>(); }
		}

		/// <summary>The object's Rigidbody (a blank one is added if it has none).</summary>
		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}
	}

	public partial class Component
	{
		public Collider collider
		{
			get { return gameObject.collider; }
		}

		public Rigidbody rigidbody
		{
			get { return gameObject.rigidbody; }
		}
	}
}
