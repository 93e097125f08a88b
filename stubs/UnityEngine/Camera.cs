// Stand-in for UnityEngine.Camera (engine not available here): nothing is drawn; the point conversions are plain projection math from the camera's transform.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float[] layerCullDistances = new float[32];

		float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		// Half the view's height at distance 1.
		float HalfHeight { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// x and y from 0 to 1 across the view, z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight * local.z;
			float w = h * aspect;
			return new Vector3(0.5f + 0.5f * local.x / w, 0.5f + 0.5f * local.y / h, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight * position.z;
			float w = h * aspect;
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * w, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}
	}
}
