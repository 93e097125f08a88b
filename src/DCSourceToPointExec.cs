using UnityEngine;

/// <summary>
/// Also runs in the editor, so enabling it there moves or instantiates objects in the scene.
/// </summary>
[ExecuteInEditMode]
public class DCSourceToPointExec : MonoBehaviour
{
    public Transform sourceAnchor;
    public Transform pointAnchor;
    public bool instanceSource;

    void OnEnable()
    {
        Assign();
    }

    void Assign()
    {
        // Moving existing children needs one source child per point, while copying needs no match.
        if ( (sourceAnchor == null)
            || (pointAnchor == null)
            || (!instanceSource && sourceAnchor.childCount != pointAnchor.childCount) )
            return;

        // Runs backward because moving source child i out of sourceAnchor shifts only higher
        // indices, so the lower ones stay valid.
        for(int i = pointAnchor.childCount - 1; i >=0; i--)
        {
            Transform obj;
            if (instanceSource)
            {
                // In copy mode, each point gets its own clone of the whole sourceAnchor object, once:
                // a point that already holds one from an earlier enable is left as it is.
                if (pointAnchor.GetChild(i).Find(sourceAnchor.name + "(Clone)") != null)
                    continue;

                GameObject newObj = GameObject.Instantiate(sourceAnchor.gameObject);
                obj = newObj.transform;
            }
            else
            {
                obj = sourceAnchor.GetChild(i);
            }

            obj.SetParent(pointAnchor.GetChild(i));
            obj.localPosition = Vector3.zero;
            obj.localRotation = Quaternion.identity;
            obj.localScale = Vector3.one;
        }

    }
}
