// Stand-in for the old component shortcuts of UnityEngine.GameObject and Component (.renderer, .animation, ...).
// Scenes and art are not shipped: GetComponent adds a blank component the object lacks (a MeshRenderer for .renderer).
namespace UnityEngine
{
	public sealed partial class GameObject
	{
		public Renderer renderer
		{
			get { return GetComponent<Renderer>() ?? AddComponent<MeshRenderer>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public ParticleEmitter particleEmitter
		{
			get { return GetComponent<ParticleEmitter>(); }
		}
	}

	public partial class Component
	{
		public Renderer renderer
		{
			get { return gameObject.renderer; }
		}

		public Animation animation
		{
			get { return gameObject.animation; }
		}

		public Camera camera
		{
			get { return gameObject.camera; }
		}

		public ParticleEmitter particleEmitter
		{
			get { return gameObject.particleEmitter; }
		}
	}
}
