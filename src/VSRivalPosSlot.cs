/*
 * Each frame, positions a screen marker over one rival's sled by projecting its world position
 * through the game camera into the UI camera and the slot's parent space. Init must be called with
 * the rival before Update does anything; it sets the name and flag and starts loading the avatar.
 * Update polls for the avatar every 0.2 s until it arrives. It fades the marker with distance,
 * hides it when the rival is behind the orbit anchor and sizes the leader line from a curve. It
 * tints the name and icon red when the local player's track percentage is not below the rival's.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSRivalPosSlot : MonoBehaviour {

	public RectTransform anchor;
	public RectTransform lineAnchor;
	public CanvasGroup canvasGroup;
	public Text nameText;
	public Image iconImage;
	public Image flagImage;

	[HideInNormalInspector]
	public VSPlayerManager vm;
	PathMoveControl pm;

	public AnimationCurve lineLengthCurve;

	Camera uiCam;
	Transform parentTrans;

	string iconUrl = string.Empty;

	void OnEnable () {
		// Starting the poll at the current time makes Update check the avatar on the first frame;
		// a value of -1 later stops polling.
		nextIconUpdateTime = Time.time;
		parentTrans = anchor.parent;
		uiCam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
		// farDist is the time of the curve's last key, so alpha reaches zero at the same distance
		// where the line-length curve ends.
		farDist = lineLengthCurve[lineLengthCurve.length-1].time;
	}

	public void Init (VSPlayerManager vsPlayerManager) {
		vm = vsPlayerManager;
		pm = PathMoveControl.Instance;
		nameText.text = VSControl.Instance.GetPlayerNamefromID(vm.vsPlayerID);

		var charData = VSControl.Instance.GetPlayerDataFromID(vm.vsPlayerID);
		iconUrl = charData.avatarURL;

        GameServiceManager.Instance.LoadProfileIcon(iconUrl);

		// A missing or "undefined" flag code hides the flag by making it fully transparent rather
		// than deactivating it.
		if (string.IsNullOrEmpty(charData.flagCode) || charData.flagCode == "undefined") {
			flagImage.color = new Color(0, 0, 0, 0);
		}
		else
		{
			flagImage.color = Color.white;
			flagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", charData.flagCode));
		}

        if (GameServiceManager.Instance.GetProfileIcon(iconUrl) != null)
        {
            iconImage.sprite = GameServiceManager.Instance.GetProfileIcon(iconUrl);
        }
	}

	float nextIconUpdateTime;
	float farDist = 10;
	Transform camOrbit;
	void Update () {

		if (vm == null || CamControl.Instance == null) {
			return;
		}
		if(camOrbit == null)
		{
			camOrbit = CamControl.Instance.camRotAnchor.Find("orbitAnchor");
		}
		if (Time.time >= nextIconUpdateTime && nextIconUpdateTime > 0) {
            if (GameServiceManager.Instance.GetProfileIcon(iconUrl) == null)
            {
                nextIconUpdateTime = Time.time + 0.2f;
            }
            else
            {
                nextIconUpdateTime = -1;
                if (GameServiceManager.Instance.GetProfileIcon(iconUrl) != null)
                {
                    iconImage.sprite = GameServiceManager.Instance.GetProfileIcon(iconUrl);
                }
            }

		}
		float dist = Vector3.Distance(pm.sledObj.position, vm.sledObj.position);
		// A positive local z relative to the orbit anchor means the rival is in front of the
		// camera rig; behind it, the marker is hidden through alpha 0.
		bool beyondandvisable = camOrbit.InverseTransformPoint(vm.sledObj.position).z > 0.0f;
		// The 0.1 upward offset lifts the marker point slightly above the sled.
		anchor.anchoredPosition = parentTrans.InverseTransformPoint( uiCam.ViewportToWorldPoint(CamControl.Instance.cam.WorldToViewportPoint(vm.sledObj.position + new Vector3(0, 0.1f, 0))) );
		// Alpha falls linearly from 1 at zero distance to 0 at farDist; with farDist 10, a rival 4
		// away shows at 0.6. Lerp clamps, so farther rivals stay at 0.
		canvasGroup.alpha = !beyondandvisable ? 0 : Mathf.Lerp(1, 0, dist/farDist);
		lineAnchor.sizeDelta = new Vector2 (lineAnchor.sizeDelta.x, lineLengthCurve.Evaluate(dist));
		// Red marks a rival the local player has reached or passed, since equal percentages also
		// take the red branch.
		nameText.color = pm.percentage < vm.percentage ? Color.white : Color.red;
		iconImage.color = pm.percentage < vm.percentage ? Color.white : Color.red;
	}
}
