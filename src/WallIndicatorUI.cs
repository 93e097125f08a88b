/*
 * Warns when the sled tilts toward a wall, for the right side (index 1, angles from 60 up) and the
 * left side (index 0, angles from -60 down). From 60 to 70 degrees the indicator slides from
 * pos[0] to pos[1], and from 70 to 83 it moves on to pos[2]. At 83 or more, the end marker, red
 * particles, a flashing warning and a sound appear. Entry times per side feed a one-time tip,
 * which opens on the second time a side stays shown past half a second, unless the saved flag says
 * it was seen.
 */
using UnityEngine;

public class WallIndicatorUI : MonoBehaviour {

	public Vector3[] pos;

	public ParticleSystem[] indicatorPtc;
	public Transform[] indicatorObj;
	public GameObject[] indicatorEndObj;
	public GameObject[] endWarnObj;
	public GameObject[] uiAnchor;
	public GameObject[] accObj;

	/// <summary>
	/// Cached transforms, rebuilt on each enable from the GameObject arrays.
	/// </summary>
	Transform[] endWarnTrans;
	Transform[] uiAnchorTrans;

	int tipCount;
	bool tipIsShown;

	public float noiseAnimScale = 0.75f;

	void OnEnable () {
		uiAnchorTrans = new Transform[uiAnchor.Length];
		for (int i = 0; i < uiAnchor.Length; i++) {
			uiAnchorTrans[i] = uiAnchor[i].transform;
		}
		endWarnTrans = new Transform[endWarnObj.Length];
		for (int i = 0; i < endWarnObj.Length; i++) {
			endWarnTrans[i] = endWarnObj[i].transform;
		}
		tipCount = 0;
		var userdata = DataClass.Instance.userData;
		// A positive saved flag means the tip was already shown, so the tip check in Update is
		// skipped.
		tipIsShown = userdata.GetFlag("wallIndicator") > 0;
	}

	bool flipFlag;
	float areaLeftEnterTime;
	float areaRighEnterTime;
	void Update () {
		// Toggling each frame flips the warning sprites vertically every other frame, which makes
		// them flicker.
		flipFlag = !flipFlag;
		endWarnTrans[0].localScale = flipFlag ? new Vector3(1, -1, 1) : new Vector3(1, 1, 1);
		endWarnTrans[1].localScale = flipFlag ? new Vector3(1, -1, 1) : new Vector3(1, 1, 1);

		endWarnObj[1].SetActive (GameData.sledAngle >= 83);
		accObj[1].SetActive (GameData.sledAngle >= 70 && GameData.sledAngle < 82.99f);
		if (GameData.sledAngle >= 60) {
			uiAnchorTrans[1].localPosition = NoiseAnim.GetNoiseAnimScaled(noiseAnimScale ,noiseAnimScale, 0);
			if (!uiAnchor[1].activeSelf) {
				uiAnchor[1].SetActive(true);
				areaRighEnterTime = Time.time;
			}
			if (GameData.sledAngle < 70) {
				// InverseLerp maps 60..70 to 0..1, so 65 degrees places the indicator halfway
				// between pos[0] and pos[1].
				indicatorObj[1].localPosition = Vector3.Lerp(pos[0], pos[1], Mathf.InverseLerp(60,70, GameData.sledAngle));
			} else {
				indicatorObj[1].localPosition = Vector3.Lerp(pos[1], pos[2], Mathf.InverseLerp(70,83, GameData.sledAngle));
			}
			if (GameData.sledAngle >= 83) {
				indicatorPtc[1].startColor = Color.red;
				if (!indicatorEndObj[1].activeSelf) {
					// The sound plays only on the frame the end marker turns on, not on every
					// frame above 83.
					indicatorEndObj[1].SetActive(true);
					DCUtility.soundPopAtOrigin("control");
				}
			} else {
				indicatorPtc[1].startColor = Color.white;
				if (indicatorEndObj[1].activeSelf) {
					indicatorEndObj[1].SetActive(false);
				}
			}
		} else {
			if (uiAnchor[1].activeSelf) {
				areaRighEnterTime = 0;
				uiAnchor[1].SetActive(false);
			}
			indicatorEndObj[1].SetActive(false); 
		}

		endWarnObj[0].SetActive (GameData.sledAngle <= -83);
		accObj[0].SetActive (GameData.sledAngle <= -70 && GameData.sledAngle > -82.99f);
		if (GameData.sledAngle <= -60) {
			uiAnchorTrans[0].localPosition = NoiseAnim.GetNoiseAnimScaled(noiseAnimScale ,noiseAnimScale, 0);
			if (!uiAnchor[0].activeSelf) {
				uiAnchor[0].SetActive(true);
				areaLeftEnterTime = Time.time;
			}
			if (GameData.sledAngle > -70) {
				// The reversed bounds make InverseLerp grow as the angle becomes more negative, so
				// -65 gives 0.5.
				indicatorObj[0].localPosition = Vector3.Lerp(pos[0], pos[1], Mathf.InverseLerp(-60, -70, GameData.sledAngle));
			} else {
				indicatorObj[0].localPosition = Vector3.Lerp(pos[1], pos[2], Mathf.InverseLerp(-70, -83, GameData.sledAngle));
			}
			if (GameData.sledAngle <= -83) {
				indicatorPtc[0].startColor = Color.red;
				if (!indicatorEndObj[0].activeSelf) {
					indicatorEndObj[0].SetActive(true);
					DCUtility.soundPopAtOrigin("control");
				}
			} else {
				indicatorPtc[0].startColor = Color.white;
				if (indicatorEndObj[0].activeSelf) {
					indicatorEndObj[0].SetActive(false);
				}
			}
		} else {
			if (uiAnchor[0].activeSelf) {
				uiAnchor[0].SetActive(false);
				areaLeftEnterTime = 0;
			}
			indicatorEndObj[0].SetActive(false); 
		}

		if (!tipIsShown) {
			// An entry time of 0 means that side is hidden; a side qualifies after more than 0.5 s
			// shown.
			if ((areaLeftEnterTime > 0 && Time.time > areaLeftEnterTime + 0.5f) ||
			 (areaRighEnterTime > 0 && Time.time > areaRighEnterTime + 0.5f)) {
				// The first qualifying stay only raises the count, so the tip appears on a later
				// one.
				if (tipCount > 0) {
					// The tip is placed outside the active side, and the left side wins when both
					// sides are timed.
					Vector3 pos = areaLeftEnterTime > 0 ? uiAnchor[0].transform.position + new Vector3(-1, -0.25f, 0) : uiAnchor[1].transform.position + new Vector3(1, -0.25f, 0);
					Vector3 indicatorPos = areaLeftEnterTime > 0 ? indicatorEndObj[0].transform.position + new Vector3(0, -0.25f, 0) : indicatorEndObj[1].transform.position + new Vector3(0, -0.25f, 0);
					GameObject tipobj = TipManager.Instance.CheckTip("wallIndicator");
					if (tipobj != null) {
						TipWallIndicator tip = tipobj.GetComponent<TipWallIndicator>();
						tip.Init(pos, indicatorPos);
					}
					tipIsShown = true;
				}
				// Clearing both entry times keeps the same stay from counting twice; a new count
				// needs a side to hide and reappear.
				areaLeftEnterTime = 0;
				areaRighEnterTime = 0;
				tipCount++;
			}
		}
	}
}
