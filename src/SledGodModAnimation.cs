/*
 * Blinks the sled and rider models by hiding and showing them along a curve. Init must run after
 * the sled and player models exist; it gathers their HideMeshModel components and backs up their
 * materials. StartAnim then starts a one-second run that Update plays out.
 */
using UnityEngine;

public class SledGodModAnimation : MonoBehaviour {
	public Material hideMat;
	public HideMeshModel[] hideMeshModel;
	public AnimationCurve hideAnim;
	float animStartTime;
	float animLength;
	bool hideState;
	GameObject figureAnchor;

	void Awake () {
		// This replaces whatever was set in the inspector. Slot 2, the second rider, is used only in
		// Bobsleigh mode.
		hideMeshModel = new HideMeshModel[3];
		for (int i = 0; i < hideMeshModel.Length; i++) {
			hideMeshModel[i] = null;
		}
		animLength = 1;
		hideState = false;
	}

	public void Init () {
		figureAnchor = PathMoveControl.Instance.sledObj.transform.Find("Anchor/figureAnchor").gameObject;
		// Slot 0 is the first child under the sled's figureAnchor, and slot 1 is the current
		// player.
		hideMeshModel[0] = PathMoveControl.Instance.sledObj.transform.Find("Anchor/figureAnchor").GetChild(0).GetComponent<HideMeshModel>();
		hideMeshModel[1] = GameData.currentPlayerModel.GetComponent<HideMeshModel>();
		if (GameData.selectedGameMode == DCGameMode.Bobsleigh) {
			hideMeshModel[2] = GameData.currentPlayerSubModel.GetComponent<HideMeshModel>();
		}

		for (int i = 0; i < hideMeshModel.Length; i++) {
			if (hideMeshModel[i] != null) {
				hideMeshModel[i].shadeMat = hideMat;
				hideMeshModel[i].BackupMat();
			}
		}
	}

	public void StartAnim () {
		animStartTime = Time.time;
	}

	void Update () {
		// A start time of 0 marks that no animation is running.
		if (animStartTime <= 0) return;
		// After animLength seconds the run ends, and any hidden model is shown again.
		if (Time.time - animStartTime > animLength) {
			animStartTime = 0;
			if (hideState) {
				hideState = false;
				for (int i = 0; i < hideMeshModel.Length; i++) {
					if (hideMeshModel[i] != null) {
						hideMeshModel[i].UnHideObj();
					}
				}
			}
			return;
		}
		float value = hideAnim.Evaluate(Time.time - animStartTime);
		// Hide and unhide fire only when the curve value crosses zero, not every frame.
		if (value > 0 && !hideState) {
			hideState = true;
			for (int i = 0; i < hideMeshModel.Length; i++) {
				if (hideMeshModel[i] != null) {
					hideMeshModel[i].HideObj();
				}
			}
		}
		if (value <= 0 && hideState) {
			hideState = false;
			for (int i = 0; i < hideMeshModel.Length; i++) {
				if (hideMeshModel[i] != null) {
					hideMeshModel[i].UnHideObj();
				}
			}
		}
	}
}
