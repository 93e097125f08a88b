// Stand-in for UnityEngine's Physics, RaycastHit, LayerMask, Collider, Rigidbody and Cloth (engine not available here): no physics runs, so rays hit nothing and bodies keep what is set.
namespace UnityEngine
{
	public struct LayerMask
	{
		public int value { get; set; }

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int intVal) { LayerMask mask = new LayerMask(); mask.value = intVal; return mask; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layermask) { return new RaycastHit[0]; }
	}

	public class Collider : Component
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;

		// No simulation runs, so a force changes nothing.
		public void AddForce(Vector3 force) { }
	}

	public class Cloth : Component
	{
		public bool enabled = true;
	}
}
