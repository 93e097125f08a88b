// Stand-in for UnityEngine's Renderer, MeshRenderer, SkinnedMeshRenderer, TrailRenderer, MeshFilter and TextMesh (engine not available here): values are kept, nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		bool materialInstanced;

		// Nothing is culled here: a renderer is seen while it is enabled on an active object.
		public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }

		// As in Unity, reading material gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!materialInstanced && sharedMaterial != null)
				{
					Material copy = new Material(sharedMaterial);
					copy.name = sharedMaterial.name + " (Instance)";
					sharedMaterial = copy;
					materialInstanced = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				materialInstanced = true;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		bool meshInstanced;

		// As in Unity, reading mesh gives this filter its own copy of the shared mesh.
		public Mesh mesh
		{
			get
			{
				if (!meshInstanced && sharedMesh != null)
				{
					sharedMesh = sharedMesh.Copy();
					meshInstanced = true;
				}
				return sharedMesh;
			}
			set
			{
				sharedMesh = value;
				meshInstanced = true;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
