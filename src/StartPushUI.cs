/*
 * Runs a rhythm push minigame. Footstep icons spawn alternately left and right, intervalFootstep
 * seconds apart, and move linearly to the center. A tap judges one icon against AppData thresholds
 * and passes a force index to SubGameControl.PushAction. The iTween move ends by sending
 * ReachToCenter to the icon, which holds this UI in startPushUI. In manual mode an arrived icon
 * moves under the foul anchor and shrinks. In auto mode the closest icon is judged at once, taps
 * are ignored and the interval is fixed at 0.2 s.
 */
using UnityEngine;

public class StartPushUI : MonoBehaviour {

	/// <summary>
	/// Parent of moving icons; distance judging measures each child's local position from this
	/// anchor's origin.
	/// </summary>
	public Transform footstepAnchor;
	/// <summary>
	/// Parent of icons that reached the center in manual mode; scale judging picks among them while
	/// they shrink.
	/// </summary>
	public Transform footstepFoulAnchor;

	public GameObject[] footstepL;
	public GameObject[] footstepR;
	public Transform spawnLeftPoint;
	public Transform spawnRightPoint;
	public Transform centerPos;

	public float intervalFootstep;
	public float footstepMoveTime;
	public DCTab msgTab;

	public GameObject[] fxStep;

	private bool isLeftFootstep;
	private float nextSpwanTime;
	/// <summary>
	/// Index into footstepL and footstepR: 1 for Luge, 0 for any other mode.
	/// </summary>
	private int iconSelect;

	void OnEnable() {
		// The first icon spawns on the next Update after enabling.
		nextSpwanTime = Time.time;

		// Paired with the removal in OnDisable, so a disabled UI gets no mode changes.
		GameData.OnAutoPushModeChange.OnAction += UpdateAutoMode;

		iconSelect = GameData.selectedGameMode == DCGameMode.Luge ? 1 : 0;

		// Applies the current mode now instead of waiting for the next change event.
		UpdateAutoMode(GameData.IsAutoPushMode);
	}

	void OnDisable() {
		GameData.OnAutoPushModeChange.OnAction -= UpdateAutoMode;
	}

	private void UpdateAutoMode(bool isAutoMode){
		msgTab.TabSelect(isAutoMode ? 1 : 0);

		// Only auto mode sets the interval; after leaving auto mode it stays 0.2 until a manual
		// judgement clamps it into 0.3..0.8.
		if(isAutoMode){
			intervalFootstep = 0.2f;
		}
	}

	void Update () {
		if (Time.time > nextSpwanTime) {
			// Adds to the schedule instead of restarting from now, so after a slow frame the
			// missed icons spawn one per frame until caught up.
			nextSpwanTime += intervalFootstep;
			GenFootStep ();
		}
	}

	private void GenFootStep() {
		GameObject obj;

		if (isLeftFootstep) {
			obj = GameObject.Instantiate (footstepL[iconSelect]);

			obj.transform.SetParent (footstepAnchor);
			obj.transform.localPosition = spawnLeftPoint.localPosition;
			obj.transform.localScale = Vector3.one;
		} else {
			obj = GameObject.Instantiate (footstepR[iconSelect]);

			obj.transform.SetParent (footstepAnchor);
			obj.transform.localPosition = spawnRightPoint.localPosition;
			obj.transform.localScale = Vector3.one;
		}

		// Lets the icon call back into this UI when its move ends.
		obj.GetComponent<FootstepObj> ().startPushUI = this;

		iTween.MoveTo (obj, iTween.Hash (
			"position", centerPos.localPosition,
			"time", footstepMoveTime,
			"islocal", true,
			"easeType", iTween.EaseType.linear,
			"oncomplete", "ReachToCenter"
		));

		// Alternates sides for the next spawn.
		isLeftFootstep = !isLeftFootstep;
	}

	public void FootstepReachToCenter(FootstepObj obj) {
		if (GameData.IsAutoPushMode) {
			// Auto mode judges whichever icon is closest to the anchor origin, without a tap.
			CheckFootstepByDistance ();
		} else {
			// A missed icon shrinks from its scale to 0.2 over 0.5 s; a tap during that time can
			// still catch it by scale, and FootstepEnd is sent when the shrink ends.
			obj.transform.SetParent (footstepFoulAnchor);

			iTween.ScaleTo (obj.gameObject, iTween.Hash (
				"scale", Vector3.one * 0.2f,
				"time", 0.5f,
				"islocal", true,
				"easeType", iTween.EaseType.linear,
				"oncomplete", "FootstepEnd"
			));
		}
	}

	/// <summary>
	/// Takes the largest icon under the foul anchor. Force is the last index whose
	/// footstepCorrectScale value that icon's x scale exceeds; for example, thresholds {0.3, 0.6,
	/// 0.9} and a scale of 0.7 give 1.
	/// </summary>
	private bool CheckFootstepByScale() {
		// scale-mode
		float maxScaleNum = 0.0f;
		Transform maxScaleObj = null;

		for(int i=0; i<footstepFoulAnchor.childCount; i++){
			if(footstepFoulAnchor.GetChild(i).localScale.x > maxScaleNum){
				maxScaleNum = footstepFoulAnchor.GetChild(i).localScale.x;
				maxScaleObj = footstepFoulAnchor.GetChild(i);
			}
		}

		if (maxScaleObj == null)
			return false;

		int force = -1;

		for(int i=0; i<AppData.Instance.footstepCorrectScale.Length; i++){
			if(maxScaleNum > AppData.Instance.footstepCorrectScale[i]){
				force = i;
			}
		}

		// The interval drops 0.05 s per force level and stays within 0.3..0.8, so 0.5 with force 2
		// becomes 0.4; force -1 raises it by 0.05.
		intervalFootstep = Mathf.Clamp(intervalFootstep - 0.05f * force,0.3f,0.8f);

		// Returns false when no threshold is passed, so the tap falls back to distance judging.
		if(force < 0)
			return false;

		SubGameControl.Instance.PushAction (force);

		Transform ptc = PoolManagerUtility.Spawn (
			string.Empty,
			fxStep[force],
			"UIAnchor"
		);
		ptc.position = maxScaleObj.position;

		// Removed so the same icon cannot be judged twice.
		GameObject.Destroy (maxScaleObj.gameObject);

		return true;
	}

	/// <summary>
	/// Takes the icon nearest the anchor origin; 10000 bounds the search. Force is the last index
	/// whose footstepCorrectDist value is above that distance; for example, {100, 50, 20} and a
	/// distance of 30 give 1.
	/// </summary>
	private void CheckFootstepByDistance() {
		// dist-mode
		float minDistNum = 10000.0f;
		Transform minDistObj = null;

		for(int i=0; i<footstepAnchor.childCount; i++){
			if(Vector3.Distance(Vector3.zero, footstepAnchor.GetChild(i).localPosition) < minDistNum){
				minDistNum = Vector3.Distance(Vector3.zero, footstepAnchor.GetChild(i).localPosition);
				minDistObj = footstepAnchor.GetChild(i);
			}
		}

		if (minDistObj == null)
			return;

		int force = -1;

		for(int i=0; i<AppData.Instance.footstepCorrectDist.Length; i++){
			if(minDistNum < AppData.Instance.footstepCorrectDist[i]){
				force = i;
			}
		}

		// The result is reported even when it is -1.
		SubGameControl.Instance.PushAction (force);


		// Auto mode keeps its fixed 0.2 s interval.
		if (!GameData.IsAutoPushMode) {
			intervalFootstep = Mathf.Clamp (intervalFootstep - 0.05f * force, 0.3f, 0.8f);
		}

		if (force < 0)
			return;

		// The effect is spawned at the judged icon's position before the icon is destroyed.
		Transform ptc = PoolManagerUtility.Spawn (
			string.Empty,
			fxStep[force],
			"UIAnchor"
		);
		ptc.position = minDistObj.position;

		GameObject.Destroy (minDistObj.gameObject);
	}

	/// <summary>
	/// Scale judging of icons that passed the center comes first; distance judging runs only when
	/// that finds no icon or a miss.
	/// </summary>
	public void ButtonAct_TapScreen(){
		if (GameData.IsAutoPushMode)
			return;
		
		if(!CheckFootstepByScale())
			CheckFootstepByDistance ();
	}
}
