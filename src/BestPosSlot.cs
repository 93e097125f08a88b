/*
 * Places a screen marker for the best-run position. Each frame it asks MedalPos for the best-phase
 * point, projects it from the game camera onto the UI canvas, and fades it by its distance from
 * the sled. The height of the connecting line is lineLengthCurve evaluated at that distance.
 */
using UnityEngine;

public class BestPosSlot : MonoBehaviour
{
    public RectTransform anchor;
    public RectTransform lineAnchor;
    public CanvasGroup canvasGroup;

    PathMoveControl pm;

    float farDist = 10;
    public AnimationCurve lineLengthCurve;

    Camera uiCam;
    Transform parentTrans;
    Transform camOrbit;
    
    MedalPos mp;

    void OnEnable()
    {
        parentTrans = anchor.parent;
        uiCam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
        // farDist is the time of the curve's last key, so lineLengthCurve must hold at least one
        // key.
        farDist = lineLengthCurve[lineLengthCurve.length - 1].time;
        mp = GameObject.FindObjectOfType<MedalPos>();
        pm = PathMoveControl.Instance;
    }
    

    void Update()
    {
        if (CamControl.Instance == null) return;
        if (camOrbit == null)
        {
            camOrbit = CamControl.Instance.camRotAnchor.Find("orbitAnchor");
        }
        
        Vector3 cpos = mp.GetPhasePos(1);
        float dist = Vector3.Distance(pm.sledObj.position, cpos);

        bool isFront = (camOrbit.InverseTransformPoint(cpos).z > 0);

        anchor.anchoredPosition = parentTrans.InverseTransformPoint(uiCam.ViewportToWorldPoint(CamControl.Instance.cam.WorldToViewportPoint(cpos + new Vector3(0, -1, 0))));
        canvasGroup.alpha = (isFront == false) ? 0 : Mathf.Lerp(1, 0, (dist / farDist));
        lineAnchor.sizeDelta = new Vector2(lineAnchor.sizeDelta.x, lineLengthCurve.Evaluate(dist));
    }
}
