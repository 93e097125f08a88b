/*
 * A collision spark effect. It plays its sound when effect volume is above zero, shows the left or
 * right spark according to Startup's argument, and flips both sparks vertically every frame so
 * they flicker.
 */
using UnityEngine;

public class CollisionEffect : DCObject {

	public GameObject leftConflict;
	public GameObject rightConflict;
	private Transform leftConflictTrans;
	private Transform rightConflictTrans;

  private AudioSource audioSource;
	private bool flipFlag;

	void OnEnable() {
    audioSource = GetComponent<AudioSource>();
    if(audioSource != null &&
       SettingData.Instance != null &&
       SettingData.Instance.effectVolume > 0f) {
      audioSource.Play();
    }
		leftConflictTrans = leftConflict.transform;
		rightConflictTrans = rightConflict.transform;

	}

  public override void Startup(object arg) {
    // Any other argument, null included, leaves both sides as they were.
    switch(arg as string) {
      case "left":
        leftConflict.SetActive(true);
        rightConflict.SetActive(false);
        break;
      case "right":
        rightConflict.SetActive(true);
        leftConflict.SetActive(false);
        break;
    }
    base.Startup(arg);
  }

	/// <summary>
	/// Alternates the Y scale between -1 and 1 on each frame.
	/// </summary>
	void Update () {
		flipFlag = !flipFlag;
		leftConflictTrans.localScale = flipFlag ? new Vector3(1f, -1f, 1f) : new Vector3(1f, 1f, 1f);
		rightConflictTrans.localScale = flipFlag ? new Vector3(1f, -1f, 1f) : new Vector3(1f, 1f, 1f);
	}
}
