/*
 * Screen marker for the last-run position, fed by MedalPos.GetPhasePos(0). It projects, fades and
 * sizes itself like the best-run marker, but scales its alpha by alphaMulti. MedalPos.Update sets
 * alphaMulti each frame from the gap between the two runs.
 */
using UnityEngine;

public class LastPosSlot : MonoBehaviour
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

    public float alphaMulti = 1;

    void OnEnable()
    {
        parentTrans = anchor.parent;
        uiCam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
        farDist = lineLengthCurve[lineLengthCurve.length - 1].time;
        mp = GameObject.FindObjectOfType<MedalPos>();
        pm = PathMoveControl.Instance;
    }


    void Update()
    {
        if (CamControl.Instance == null) return;
        if (camOrbit == null)
        {
            // Looked up lazily, because CamControl may still be null when this component is
            // enabled.
            camOrbit = CamControl.Instance.camRotAnchor.Find("orbitAnchor");
        }
                       
        Vector3 cpos = mp.GetPhasePos(0);
        float dist = Vector3.Distance(pm.sledObj.position, cpos);

        bool isFront = (camOrbit.InverseTransformPoint(cpos).z > 0);

        anchor.anchoredPosition = parentTrans.InverseTransformPoint(uiCam.ViewportToWorldPoint(CamControl.Instance.cam.WorldToViewportPoint(cpos + new Vector3(0, -1, 0))));
        // Lerp clamps t, so the base alpha reaches 0 at farDist. With farDist 20 and dist 5, the
        // base alpha is 0.75 before alphaMulti is applied.
        canvasGroup.alpha = ((isFront == false) ? 0 : Mathf.Lerp(1, 0, (dist / farDist))) * alphaMulti;
        lineAnchor.sizeDelta = new Vector2(lineAnchor.sizeDelta.x, lineLengthCurve.Evaluate(dist));
    }
}
