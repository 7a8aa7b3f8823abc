// Stand-in for UnityEngine.ParticleSystem and the legacy ParticleEmitter/ParticleAnimator: settings and play state; no particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float emissionRate { get; set; }

		public void Play()
		{
		}
	}

	public class ParticleEmitter : Component
	{
		public float minSize { get; set; }
		public float maxSize { get; set; }
		public float minEmission { get; set; }
		public float maxEmission { get; set; }
		public float minEnergy { get; set; }
		public float maxEnergy { get; set; }
		public bool useWorldSpace { get; set; }
		public Vector3 localVelocity { get; set; }
	}

	public class ParticleAnimator : Component
	{
	}
}
