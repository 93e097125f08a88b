/*
 * Caches the world positions of the direct children when enabled, in edit mode too, and draws them
 * in child order as an iTween path gizmo while the object is selected.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawItweenPath : MonoBehaviour
{

    private Vector3[] pathArray;

    public Color pathColor;

    void OnEnable()
    {
        // Reallocates only when the child count has changed; moved children show only after the
        // next enable.
        if (pathArray == null || pathArray.Length != transform.childCount)
        {
            pathArray = new Vector3[transform.childCount];
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            pathArray[i] = transform.GetChild(i).position;
        }
    }

    void OnDrawGizmosSelected()
    {
        if (pathArray != null && pathArray.Length > 0)
        {
            iTween.DrawPath(pathArray, pathColor);
        }
    }
}
