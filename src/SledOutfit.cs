/*
 * Base sled outfit shared by the mode-specific outfits. Subclasses supply the equipped item and
 * the rider setup, and UpdateOutfit loads that item's prefab under modelAnchor. Update drives the
 * slide and impact sounds from PathMoveControl and keeps the model at the attach point.
 */
using UnityEngine;
public class SledOutfit : MonoBehaviour
{
	public static SledOutfit Instance;
	public Transform modelAnchor;			// 套裝外觀虛擬父級
	protected Animator modelAnimator;	// 套裝動畫
	public Transform[] rightHandObj; 		// 控制手臂動畫
	public Transform[] leftHandObj;			// 控制手臂動畫
	protected ItemStatic itemData;		// 套裝物件狀態
	public Vector3 attachOffsetToChar;	// 套裝模型相對附著點的偏移
	private Transform attachPoint;		// 附著點
	public AudioSource sledSound;			// 滑行音效
	public AudioSource sledHardSound;	// 碰撞時的音效
	private PathMoveControl pathMoveControl;
	// sledSound與sledHard Sound的動態修改參數，與速度和衝撞程度有關
	public AnimationCurve sledSoundVolCurve; 
	public AnimationCurve sledSoundPitchCurve;
	public AnimationCurve sledHardSoundVolCurve;
	public SledParticleControl[] sledPtcControl; // 破碎粒子控制

	void Awake () {
		sledSound.volume = 0f;
		sledHardSound.volume = 0f;
		// The static Instance points at the most recently awakened outfit.
		Instance = this;
	}

	public virtual ItemStatic GetSledItemData () {
		return null;
	}
	/// <summary>
	/// Updates the outfit.
	/// </summary>
	public void UpdateOutfit()
	{
		// Needs a subclass override, because the base GetSledItemData returns null.
		itemData = GetSledItemData();	// 取得套裝物件狀態
		Transform modelObj = modelAnchor.FillObject(itemData.playablePrefab);// 讀取外觀虛擬父級掛載實際物件（modelAnchor.FillObject）
		modelAnimator = modelObj.GetComponent<Animator>();// 取得套裝動畫
	}

	public void UpdateVSOutfit() {
	}

    // 滑行人套裝動畫
    public void AnimateModel(string animName)
	{
		if(modelAnimator!=null)
			modelAnimator.Play(animName, 0, 0f); // 從頭播放animName動畫
	}
	public virtual void SetPlayerAndReady(params GameObject[] playerModel)
	{

	}

	public void AttachTo(Transform targetObj)
	{
		attachPoint = targetObj;
	}

	public void PopBreakPtc () {
		for (int i = 0; i < sledPtcControl.Length; i++) {
			sledPtcControl[i].ForcedPtcPop();
		}
	}

	void Update() {
		if (pathMoveControl == null) {
			pathMoveControl = PathMoveControl.Instance;
		}
		// With effects muted or no path controller, the volumes keep their last value, starting at
		// 0 from Awake.
		if (pathMoveControl != null && SettingData.Instance != null && SettingData.Instance.effectVolume > 0) {
			sledSound.volume = sledSoundVolCurve.Evaluate(pathMoveControl.currentSpeed);
			sledSound.pitch = sledSoundPitchCurve.Evaluate(pathMoveControl.currentSpeed);
			// Impact volume follows the magnitude of force plus gravity, so opposite signs can
			// cancel.
			sledHardSound.volume = sledHardSoundVolCurve.Evaluate(Mathf.Abs(pathMoveControl.force + pathMoveControl.gravity));
		}
		if (attachPoint != null && modelAnchor != null) {
			modelAnchor.position = attachPoint.position;
			// The offset is added in local space after the world position is copied.
			modelAnchor.localPosition += attachOffsetToChar;
		}
    }
}
