/*
 * Drives one camera rig. Awake registers the static Instance and disables the camera. If a
 * CamOffsetFromTrack exists in the scene, Awake also swaps the camPos entries listed in
 * extraCamPoint for that object's per-mode transforms. SetCamPoint snaps camMoveAnchor onto a
 * camPos point, while AnimTo reparents it there and tweens it home with iTween; both report the
 * clamped number through OnCameraNumChancge. Update eases the field of view toward a speed-based
 * target while the sub game runs, and adds noise to the camera's local position every frame.
 */
using UnityEngine;

public class CamControl : MonoBehaviour
{

    public DCGameMode gameMode;
    public static CamControl Instance;
    public Animator camAnimator;
    public Transform[] camPos;
	public Transform[] camParentAnchor;
	public float lerpSpeed = 100f;
	
    public Transform camMoveAnchor;
    public Transform camRotAnchor;
    public iTween.EaseType easeType;
    public Vector3 camNoiseMoveScale;
    public int currentCamNum;
	public Camera cam;
    private Transform camTrans;
	public AnimationCurve accToFov;
	public bool exceptAccEffect;
	public bool exceptSpeedEffect;
	/// <summary>
	/// Indices into camPos and camParentAnchor that Awake overwrites; the i-th index takes the i-th
	/// transform of the mode's offset array, so that array needs at least as many entries.
	/// </summary>
	public int[] extraCamPoint;
	private float[] distances;

	private Transform pathCamPoint;

	public DCAction<int> OnCameraNumChancge;
	
	/// <summary>
	/// Subtracts 2 and clamps to 1..5, the same value passed to OnCameraNumChancge; for example 0
	/// gives 1, 4 gives 2 and 9 gives 5.
	/// </summary>
	public int CamNum
	{
		get
		{
			return Mathf.Clamp(currentCamNum - 2, 1, 5);
		}
	}

    void Awake () {
		// Returns before Instance is set when the start flag is off, so Instance stays null and
		// camTrans stays unset; Update then does nothing.
		if(!StartFlag.isStart)
			return;
		currentCamNum = 0;
		Instance = this;
		cam.enabled = false;
        camTrans = cam.transform;
		fovLerp = cam.fieldOfView;
		CamOffsetFromTrack offset = FindObjectOfType<CamOffsetFromTrack>();
		if(offset != null)
		{
			foreach(int i in extraCamPoint)
			{
				camParentAnchor[i] = offset.transform;
			}
			// Game modes other than the three below keep their inspector camPos entries, although
			// camParentAnchor was already redirected above.
			switch(gameMode)
			{
			case DCGameMode.Bobsleigh:
				for(int i = 0; i < extraCamPoint.Length; i++)
				{
					camPos[extraCamPoint[i]] = offset.bobsleighCam[i];
				}
				break;
			case DCGameMode.Luge:
				for(int i = 0; i < extraCamPoint.Length; i++)
				{
					camPos[extraCamPoint[i]] = offset.lugeCam[i];
				}
				break;
			case DCGameMode.Skeleton:
				for(int i = 0; i < extraCamPoint.Length; i++)
				{
					camPos[extraCamPoint[i]] = offset.skeletonCam[i];
				}
				break;
			}
		}
    }
    public void CamEnable()
    {
        cam.enabled = true;
    }
    public void CamDisable()
    {
        cam.enabled = false;
    }

	public void CamSubAnimationPlay(int num, string animName, bool isParentsAnim = false)
    {
		// With isParentsAnim the Animator is looked up on the point's parent. The clip restarts
		// from time 0 on layer 0, and a point without an Animator is skipped.
		Animator anim = (isParentsAnim?camPos[num].parent:camPos[num]).GetComponent<Animator>();
		if(anim != null)
        	anim.Play(animName, 0, 0f);
    }

    public void SetCamPoint(int num)
    {
        currentCamNum = num;
        camMoveAnchor.SetParent(camPos[num]);
        // The tweens are stopped before zeroing, because a MoveTo or RotateTo still running from
        // AnimTo would keep pulling the anchors away from the pose set next.
        iTween.Stop(camMoveAnchor.gameObject);
        iTween.Stop(camRotAnchor.gameObject);
        camMoveAnchor.localPosition = Vector3.zero;
        camMoveAnchor.localEulerAngles = Vector3.zero;
        camRotAnchor.localEulerAngles = Vector3.zero;
		OnCameraNumChancge.doAction(Mathf.Clamp(num - 2, 1, 5));
    }
    public void AnimTo(int num, float dur)
    {
        iTween.Stop(camMoveAnchor.gameObject);
        iTween.Stop(camRotAnchor.gameObject);
        currentCamNum = num;
        camMoveAnchor.SetParent(camPos[num]);
        // Saves camRotAnchor's world rotation before zeroing camMoveAnchor's angles and then
        // writes it back, so the zeroing does not turn the view; the linear RotateTo below then
        // turns it to local zero over dur.
        Quaternion targetRot = camRotAnchor.rotation;
        camMoveAnchor.localEulerAngles = Vector3.zero;
        camRotAnchor.rotation = targetRot;
        // SetParent keeps the world position, so the move starts from where the camera was and
        // eases to the new point's local origin.
        iTween.MoveTo(camMoveAnchor.gameObject, iTween.Hash("position", Vector3.zero, "time", dur, "easetype", easeType, "isLocal", true));
        iTween.RotateTo(camRotAnchor.gameObject, iTween.Hash("rotation", Vector3.zero, "time", dur, "easetype", iTween.EaseType.linear, "isLocal", true));
		OnCameraNumChancge.doAction(Mathf.Clamp(num - 2, 1, 5));
    }

	public void TreeToCam()
	{
		if(FaceToCam.Instance != null)
		{
			// In these four state-machine states FaceToCam gets the camPos point itself (the
			// anchor's parent) rather than the moving anchor.
			if (GameControl.Instance.fsm.ActiveStateName == "vrPlay" || GameControl.Instance.fsm.ActiveStateName == "vrMode" || GameControl.Instance.fsm.ActiveStateName == "vrGame" || GameControl.Instance.fsm.ActiveStateName == "vrgameLoad")
				FaceToCam.Instance.SetCamAnchor(camMoveAnchor.parent);
			else
				FaceToCam.Instance.SetCamAnchor(camMoveAnchor);
		}
	}

	/// <summary>
	/// Seeded from the camera in Awake and changed only while the sub game runs, so each run
	/// resumes from its last value.
	/// </summary>
	private float fovLerp;
    void Update () {
		if(camTrans == null)
			return;
		if (SubGameControl.Instance != null && PathMoveControl.Instance != null)
		{
			if (SubGameControl.Instance.runState != SubGameControl.RunState.Run)
			{
				cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 60, Time.deltaTime * 10);
			}
			else
			{
				float fov = 60;
				if (!exceptSpeedEffect)
				{
					if (exceptAccEffect)
						fov = Mathf.Clamp(GameData.speed / GameData.maxSpeed * 80, 60, 80);
					else
						fov = Mathf.Clamp(GameData.speed / GameData.maxSpeed * 50 + accToFov.Evaluate(GameData.accelerationForCam), 60, 90);
				}
				// The lerp factor is deltaTime times fovLerp itself; at 60 degrees and 1/60 s it
				// reaches 1, and Mathf.Lerp then lands on the target at once.
				fovLerp = Mathf.Lerp(fovLerp, fov, Time.deltaTime * fovLerp);
				cam.fieldOfView = fovLerp;
			}
		}
        // This runs whenever camTrans is set, whatever the sub game state.
        camTrans.localPosition = NoiseAnim.GetNoiseAnimScaled(camNoiseMoveScale.x, camNoiseMoveScale.y, camNoiseMoveScale.z);
    }

	public void CamShake()
	{
		camAnimator.Play("shake",0,0);
    }
}
