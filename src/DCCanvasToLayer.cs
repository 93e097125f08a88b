/*
 * On every enable, copies sortingLayerName onto this object's Renderer; Awake only fills canvas
 * from this object when it is left unassigned.
 */
using UnityEngine;

public class DCCanvasToLayer : MonoBehaviour
{
    public CanvasRenderer canvas;
    public string sortingLayerName;

    void Awake()
    {
        if (canvas == null)
        {
            canvas = this.gameObject.GetComponent<CanvasRenderer>();
        }
    }

    void OnEnable()
    {
        this.gameObject.GetComponent<Renderer>().sortingLayerName = this.sortingLayerName;
    }
}
