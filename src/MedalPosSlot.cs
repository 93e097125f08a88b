/*
 * Screen marker for one medal's pace position. Init sets the medal index, icon and path
 * controller, and Update does nothing until it has run. Each frame the marker projects
 * MedalPos.GetMedalPos onto the UI canvas and hides itself when the point is behind the camera
 * orbit anchor. It also fades with distance from the sled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedalPosSlot : MonoBehaviour
{
    public RectTransform anchor;
    public RectTransform lineAnchor;
    public CanvasGroup canvasGroup;
    public Image iconImage;

    PathMoveControl pm;

    int medalNum = -1;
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
        farDist = lineLengthCurve[lineLengthCurve.length - 1].time;
        mp = GameObject.FindObjectOfType<MedalPos>();
    }

    public void Init(int _medalNum)
    {
        medalNum = _medalNum;
        // Medal index 0 loads "icon-medal-01-small".
        iconImage.sprite = SpriteProvider.Instance.GetSprite(string.Format("icon-medal-{0:00}-small", medalNum + 1));
        pm = PathMoveControl.Instance;
    }

    void Update()
    {
        if (medalNum == -1 || CamControl.Instance == null) return;
        if (camOrbit == null)
        {
            camOrbit = CamControl.Instance.camRotAnchor.Find("orbitAnchor");
        }
        
        Vector3 cpos = mp.GetMedalPos(medalNum);
        float dist = Vector3.Distance(pm.sledObj.position, cpos);

        // Positive local z on the orbit anchor means the point lies in front of it; when the point
        // is behind, alpha is 0.
        bool isFront = (camOrbit.InverseTransformPoint(cpos).z > 0);

        // The point is lowered one unit, mapped to the game camera's viewport, turned into a
        // UI-camera world point, and then expressed in the anchor parent's local space.
        anchor.anchoredPosition = parentTrans.InverseTransformPoint(uiCam.ViewportToWorldPoint(CamControl.Instance.cam.WorldToViewportPoint(cpos + new Vector3(0, -1, 0))));
        canvasGroup.alpha = (isFront == false) ? 0 : Mathf.Lerp(1, 0, (dist / farDist));
        lineAnchor.sizeDelta = new Vector2(lineAnchor.sizeDelta.x, lineLengthCurve.Evaluate(dist));
    }
}
