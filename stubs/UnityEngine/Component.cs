// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour.
namespace UnityEngine
{
	public partial class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject == null ? null : gameObject.transform; } }
	}

	public partial class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public partial class MonoBehaviour : Behaviour
	{
	}
}
