// Stand-in for UnityEngine.Renderer, MeshRenderer, LineRenderer and TrailRenderer: switches and materials; nothing is drawn.
namespace UnityEngine
{
	public abstract class Renderer : Component
	{
		Material mSharedMaterial;
		Material mMaterial;
		int mMaterialOwner;

		public bool enabled { get; set; } = true;

		/// <summary>The material shared with other renderers (a blank one until set).</summary>
		public Material sharedMaterial
		{
			get
			{
				if (mSharedMaterial == null)
				{
					mSharedMaterial = new Material();
					mSharedMaterial.name = gameObject == null ? "Material" : gameObject.name;
				}
				return mSharedMaterial;
			}
			set { mSharedMaterial = value; mMaterial = null; }
		}

		/// <summary>This renderer's own copy of the shared material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (mMaterial == null || mMaterialOwner != GetInstanceID())
				{
					// first use, or a clone (Instantiate) that still points at its original's copy
					mMaterial = new Material(mMaterial ?? sharedMaterial);
					mMaterial.name = sharedMaterial.name + " (Instance)";
					mMaterialOwner = GetInstanceID();
				}
				return mMaterial;
			}
			set { mMaterial = value; mMaterialOwner = GetInstanceID(); }
		}

		public Material[] materials
		{
			get { return new Material[] { material }; }
		}

		/// <summary>A unit quad under the transform: centred on its position, sized by its scale.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		Vector3[] mPositions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= mPositions.Length)
			{
				System.Array.Resize(ref mPositions, index + 1);
			}
			mPositions[index] = position;
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; }
		public float startWidth { get; set; }
		public float endWidth { get; set; }
	}
}
