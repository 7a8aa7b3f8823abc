// Stand-in for the SmoothMoves bone animation plug-in: clips play through the object's Animation; bones are child objects.
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimation : MonoBehaviour
	{
		public bool updateColors;

		public AnimationState this[string name]
		{
			get { return animation[name]; }
		}

		public void CrossFade(string name)
		{
			animation.CrossFade(name);
		}

		public void Stop()
		{
			animation.Stop();
		}

		/// <summary>The bone of that name under this object (a blank child of that name if the rig is not there).</summary>
		public Transform GetBoneTransform(string boneName)
		{
			Transform bone = FindBone(transform, boneName);
			if (bone == null)
			{
				bone = new GameObject(boneName).transform;
				bone.parent = transform;
				bone.localPosition = Vector3.zero;
			}
			return bone;
		}

		static Transform FindBone(Transform parent, string boneName)
		{
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);
				if (child.name == boneName)
				{
					return child;
				}
				Transform found = FindBone(child, boneName);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>Materials are not drawn: nothing to swap.</summary>
		public void SwapMaterial(Material original, Material swap)
		{
		}
	}
}
