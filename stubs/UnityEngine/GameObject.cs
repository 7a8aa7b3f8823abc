// Stand-in for UnityEngine.GameObject and Transform: the object tree.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
		}
	}

	public partial class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
	}
}
