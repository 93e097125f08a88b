// Stand-in for UnityEngine's asset types Texture, Texture2D, Sprite, Material, Mesh, Font and AudioClip (engine not available here): blank data holders.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds only names, sizes, normals and triangle lists; a copied Material keeps just the name,
	/// not Unity's shader and properties.
	/// </summary>
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite sprite = new Sprite();
			if (texture != null) sprite.name = texture.name;
			return sprite;
		}
	}

	public class Material : Object
	{
		public Material() { }
		public Material(Material source) { name = source.name; }
	}

	public class Mesh : Object
	{
		List<int[]> subMeshes = new List<int[]>();

		public Mesh() { }

		public Vector3[] normals { get; set; } = new Vector3[0];
		public int subMeshCount
		{
			get { return subMeshes.Count; }
			set
			{
				while (subMeshes.Count < value) subMeshes.Add(new int[0]);
				if (subMeshes.Count > value) subMeshes.RemoveRange(value, subMeshes.Count - value);
			}
		}

		public int[] GetTriangles(int submesh) { return (int[])subMeshes[submesh].Clone(); }
		public void SetTriangles(int[] triangles, int submesh)
		{
			// Grows the submesh count, where Unity rejects an out-of-range submesh.
			if (submesh >= subMeshCount) subMeshCount = submesh + 1;
			subMeshes[submesh] = (int[])triangles.Clone();
		}

		// Copy used when a filter's mesh is read for the first time.
		internal Mesh Copy()
		{
			Mesh copy = new Mesh();
			copy.name = name + " Instance";
			copy.normals = (Vector3[])normals.Clone();
			foreach (int[] triangles in subMeshes) copy.subMeshes.Add((int[])triangles.Clone());
			return copy;
		}
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
	}
}
