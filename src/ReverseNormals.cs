/*
 * Turns meshes inside out when enabled, in edit mode as well: for this object and each direct
 * child with a MeshFilter, every normal is negated and every triangle's winding reversed in each
 * submesh.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ReverseNormals : MonoBehaviour
{
    void OnEnable()
    {
        Transform myTrans = transform;

        ReverseNormal(myTrans);

        // Only direct children are visited; deeper descendants keep their meshes as they are.
        for (int i = 0; i < myTrans.childCount; i++)
        {
            ReverseNormal(myTrans.GetChild(i));
        }
    }

    void ReverseNormal(Transform obj)
    {
        var meshFilter = obj.GetComponent(typeof(MeshFilter)) as MeshFilter;
        if (meshFilter != null)
        {
            var mesh = meshFilter.mesh;
            Vector3[] normals = mesh.normals;
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = -normals[i];
            }
            mesh.normals = normals;

            for (int m = 0; m < mesh.subMeshCount; m++)
            {
                int[] triangles = mesh.GetTriangles(m);
                for (int i = 0; i < triangles.Length; i += 3)
                {
                    // Swapping the first two indices reverses the winding, e.g. triangle (a, b, c)
                    // becomes (b, a, c), so the face shows from the other side.
                    int temp = triangles[i + 0];
                    triangles[i + 0] = triangles[i + 1];
                    triangles[i + 1] = temp;
                }
                mesh.SetTriangles(triangles, m);
            }
        }
    }
}
