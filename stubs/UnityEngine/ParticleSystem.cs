// Stand-in for UnityEngine.ParticleSystem (engine not available here): settings are kept, no particles exist.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constant { get; set; }

			public static implicit operator MinMaxCurve(float constant) { MinMaxCurve curve = new MinMaxCurve(); curve.constant = constant; return curve; }
		}

		// A view onto the system's emission settings, as in Unity: writing through a copy changes the system.
		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }

			public MinMaxCurve rate
			{
				get { return system.emissionRate; }
				set { system.emissionRate = value; }
			}
		}

		MinMaxCurve emissionRate = 10f;

		public Color startColor = Color.white;
		public float startSize = 1f;

		public EmissionModule emission { get { return new EmissionModule(this); } }

		public void Play() { }
		public void Stop() { }
		public void Clear() { }
		public void Simulate(float t, bool withChildren, bool restart) { }
	}
}
