/*
 * Places a flag marker over one ranked competitor's world position on the UI canvas. Init sets the
 * rank and the flag sprite, and nothing is drawn before that. Each update asks ChampRankerPos for
 * that rank's position and projects it from the game camera into the UI camera's space. It then
 * fades the marker and sets its line length by the distance from the sled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChampRankerPosSlot : MonoBehaviour
{
	public RectTransform	anchor;
	public RectTransform	lineAnchor;
	public CanvasGroup		canvasGroup;
	public Image			iconImage;
	PathMoveControl 		pm;
	public AnimationCurve	lineLengthCurve;
	Camera					uiCam;
	Transform 				parentTrans;
	Transform 				camOrbit;
	ChampRankerPos			rp;

	int     rankNum = -1;
	float   farDist = 10;
	
	private void OnEnable()
	{
		parentTrans	= anchor.parent;
		uiCam		= GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
		// farDist is the time of the curve's last key, so the fade ends where the line-length
		// curve ends.
		farDist 	= lineLengthCurve[lineLengthCurve.length-1].time;
        rp = FindObjectOfType<ChampRankerPos>();
    }
	
	public void Init(int rankNum, int contryCode)
	{
		this.rankNum	= rankNum;
		iconImage.sprite	= Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}",((FlagCodeEnum)contryCode).ToString().ToLower()));
		pm				= PathMoveControl.Instance;
	}
	
	void UpdateUI()
	{
		// A rank of -1 means Init has not run yet.
		if(rankNum == -1 || CamControl.Instance == null) return;
		
		if(camOrbit == null) camOrbit = CamControl.Instance.camRotAnchor.Find ("orbitAnchor");
		var rankerPos = rp.GetRankerPos(rankNum);

		if(rankerPos == Vector3.zero) { canvasGroup.alpha = 0; return; }

		var dist 	= Vector3.Distance(pm.sledObj.position, rankerPos);
		// The ranker counts as in front when its z is positive in the orbit anchor's local space.
		var front	= camOrbit.InverseTransformPoint (rankerPos).z > 0;
		
		anchor.anchoredPosition = parentTrans.InverseTransformPoint (uiCam.ViewportToWorldPoint(CamControl.Instance.cam.WorldToViewportPoint(rankerPos + new Vector3(0, -1, 0)))	);
		// Behind the orbit anchor the marker is hidden. Otherwise alpha falls linearly: 5 units
		// with farDist 10 gives 0.5, and Lerp clamps, so any distance at or past farDist gives 0.
		canvasGroup.alpha =  !front  ? 0 : Mathf.Lerp(1, 0, dist / farDist);
		lineAnchor.sizeDelta = new Vector2(lineAnchor.sizeDelta.x, lineLengthCurve.Evaluate(dist));
	}
	
	void FixedUpdate()
	{
		// UpdateUI runs in both the physics step and the frame update, so the marker is refreshed
		// after either one.
		UpdateUI();
	}
	
	void Update()
	{
		UpdateUI();
	}
}
