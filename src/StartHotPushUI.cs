/*
 * Runs the hot-start push gauge. Left and right taps, from the buttons or the Left/Right input
 * buttons, spawn tilted footprint particles and add accSpeed to the gauge value. Update drains the
 * value at deaccSpeed per second or, in auto push mode, fills it and spawns footprint pairs
 * itself. Each frame the value drives the fill, a three-color blend and an effect marker's
 * position, and it is passed to SubGameControl.PushHotSetAcc. In Luge mode the icons show hands
 * instead of feet.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartHotPushUI : MonoBehaviour {

	public Image gaugeImage;
	public Transform gaugeEffectObj;
	public float deaccSpeed;
	public float accSpeed;
	public Image[] footHandImage;
	public Sprite footSprite;
	public Sprite handSprite;
	public GameObject pushPtcPrefab;
	public Transform leftBtn;
	public Transform rightBtn;
	public Vector3 gaugeLeft;
	public Vector3 gaugeRight;

	public Color startColor;
	public Color midColor;
	public Color endColor;

	/// <summary>
	/// Gauge value kept in 0..1 by every update path.
	/// </summary>
	private float accPercent;
	public AnimationCurve shotIntervalPerSpeed;
	private float nextShoutTime;

	private bool isManShout;

	/// <summary>
	/// Absolute time of the next auto-mode footprint pair; starting at 0.1 makes the first pair
	/// appear almost at once.
	/// </summary>
	private float autoStepTime = 0.1f;

	void Awake () {
		accPercent = 0;
		nextShoutTime = Time.time + 0.5f;

		// An odd suffix on the equipped player item selects the male shout. Skipped, as in OnEnable,
		// while the data does not exist yet.
		if (DataClass.Instance != null)
			isManShout = DCUtility.getPostFixOfNumberedString (DataClass.Instance.userData.GetEquippedItemOf(DCItemType.Player)) % 2 == 0 ? false : true;
	}

	/// <summary>
	/// Skipped before startup or data load, since GameData's mode may not be meaningful yet.
	/// </summary>
	void OnEnable() {
		if (DataClass.Instance == null || StartFlag.isStart == false)
			return;

		for(int i=0;i<footHandImage.Length;i++){
			footHandImage[i].sprite = (GameData.selectedGameMode == DCGameMode.Luge) ? handSprite : footSprite;
			footHandImage [i].SetNativeSize ();
		}
	}

	public void ButtonAct_Left() {
		// 버튼을들린위치에몸체의왼쪽발자욱을출력
		Transform ptc = PoolManagerUtility.Spawn (
			string.Empty,
			pushPtcPrefab,
			leftBtn.position,
			Quaternion.identity,
			null
		);

		// The left print tilts -30 degrees and the right +30, mirroring each other.
		ptc.localEulerAngles = new Vector3 (0,0,-30);

		// Each tap adds accSpeed; with 0.25, an empty gauge fills in four quick taps, ignoring the
		// drain.
		accPercent = Mathf.Clamp (accPercent + accSpeed, 0, 1);

		DCUtility.SoundPopAtOrigin ("footstep", false);
	}

	public void ButtonAct_Right() {
		// 버튼을들린위치에몸체의오른쪽발자욱을출력
		Transform ptc = PoolManagerUtility.Spawn (
			string.Empty,
			pushPtcPrefab,
			rightBtn.position,
			Quaternion.identity,
			null
		);

		ptc.localEulerAngles = new Vector3 (0,0,30);

		accPercent = Mathf.Clamp (accPercent + accSpeed, 0, 1);

		DCUtility.SoundPopAtOrigin ("footstep", false);
	}

	void Update () {
		// Reschedules from the current speed through the curve, so a faster run changes the
		// interval.
		if (Time.time > nextShoutTime) {
			nextShoutTime = Time.time + shotIntervalPerSpeed.Evaluate (GameData.speed);
		}

		// Keyboard or controller input reuses the same handlers as the on-screen buttons.
		if (Input.GetButtonDown ("Left")) {
			ButtonAct_Left ();
		}

		if (Input.GetButtonDown ("Right")) {
			ButtonAct_Right ();
		}
			
		if (GameData.IsAutoPushMode) {
			// Auto mode fills at 0.5 per second, so empty to full takes 2 s, and the drain is
			// skipped.
			accPercent = Mathf.Clamp (accPercent + Time.deltaTime * 0.5f, 0, 1);

			if (Time.time > autoStepTime) {
				// A left and right print are spawned together every 0.1 s.
				autoStepTime = Time.time + 0.1f;

				Transform ptc = PoolManagerUtility.Spawn (
					string.Empty,
					pushPtcPrefab,
					rightBtn.position,
					Quaternion.identity,
					null
				);
				ptc.localEulerAngles = new Vector3 (0, 0, 30);

				ptc = PoolManagerUtility.Spawn (
					string.Empty,
					pushPtcPrefab,
					leftBtn.position,
					Quaternion.identity,
					null
				);
				ptc.localEulerAngles = new Vector3 (0, 0, -30);
			}
		} else {
			// Manual mode drains at deaccSpeed per second, so the player must keep tapping.
			accPercent = Mathf.Clamp (accPercent - Time.deltaTime * deaccSpeed, 0, 1);
		}

		// InverseLerp maps 0.023..0.975 onto the 0..1 fill, so the image is empty below 0.023 and
		// full from 0.975; a value of 0.5 gives about 0.501.
		gaugeImage.fillAmount = Mathf.InverseLerp (0.023f, 0.975f, accPercent);
		// Two blend stages: 0..0.5 goes start to mid and 0.5..1 goes mid to end; a value of 0.75
		// sits halfway from mid to end.
		if(accPercent < 0.5f){
			gaugeImage.color = Color.Lerp (startColor, midColor, accPercent * 2);
		}else{
			gaugeImage.color = Color.Lerp (midColor, endColor, (accPercent - 0.5f) * 2);
		}
		gaugeEffectObj.localPosition = Vector3.Lerp (gaugeLeft, gaugeRight, accPercent);

		// Passed on every frame, including frames where the value did not change.
		SubGameControl.Instance.PushHotSetAcc (accPercent);
	}
}
