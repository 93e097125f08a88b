/*
 * Turns head roll into steering. Past 15 degrees either way it sets GameData.controlAxis and ramps
 * GameData.horAxis toward ±1; in between it zeroes controlAxis and lets horAxis return to 0. It
 * works only in the "run" state, and it also fades a steering sound and sets the sound's pitch
 * from the sled's acceleration.
 */
using UnityEngine;

public class VRHeadControll : MonoBehaviour
{
	private Transform tf;

	public AudioSource controlSound;
	public float controlMaxVolume;
	public AnimationCurve controlPitch;
	private int dir;
	private float headAngle;

	public float controlAxisSpeed = 1f;
	private float vol;
	private float volLerp;

	private void Start()
	{
		tf = GetComponent<Transform>();
	}

	private void OnEnable()
	{
		controlSound.volume = 0f;
		dir = 0;
		vol = volLerp = 0;
	}

	private void Update()
	{
		if (!SubGameControl.Instance.fsm.ActiveStateName.Equals("run"))
		{
			return;
		}

		HeadControl();

		if(dir == 0)
		{
			GameData.controlAxis = 0;

			if (GameData.horAxis != 0f)
			{
				// Decay stops at 0 instead of crossing it: from 0.05 with a step of 0.1 the value
				// would become -0.05, so it is set to 0.
				bool wasPositive = GameData.horAxis > 0f;
				GameData.horAxis += (Time.deltaTime * controlAxisSpeed) * (GameData.horAxis < 0f ? 1 : -1);
				GameData.horAxis = wasPositive != (GameData.horAxis > 0f) ? 0f : GameData.horAxis;
			}
		}
		else if(dir == -1)
		{
			GameData.controlAxis = -1;
			GameData.horAxis = Mathf.Max(-1f, GameData.horAxis - (Time.deltaTime * controlAxisSpeed));
		}
		else if(dir == 1)
		{
			GameData.controlAxis = 1;
			GameData.horAxis = Mathf.Min(1f, GameData.horAxis + (Time.deltaTime * controlAxisSpeed));
		}

		vol = dir == 0 ? 0f : controlMaxVolume;
		// Fades in four times faster than it fades out.
		volLerp = Mathf.Lerp(volLerp, vol, volLerp < vol ? Time.deltaTime * 20f : Time.deltaTime * 5f);

		if(SettingData.Instance != null)
		{
			// While effect volume is 0, the source's volume and pitch are left unchanged.
			if(SettingData.Instance.effectVolume > 0f)
			{
				controlSound.volume = volLerp;
				controlSound.pitch = PathMoveControl.Instance != null ? controlPitch.Evaluate(PathMoveControl.Instance.acceleration) : 1f;				
			}
		}
	}

	private void HeadControl()
	{
		headAngle = GetAngle(tf.localEulerAngles.z);

		// Positive head roll steers toward -1, and negative roll steers toward 1.
		if (headAngle > 15f)
		{
			dir = -1;
		}
		else if (headAngle < -15f)
		{
			dir = 1;
		}
		else
		{
			dir = 0;
		}
	}

	private float GetAngle(float angle)
	{
		if (angle > 180f)
		{
			return angle - 360f;
		}
		else if (angle < -180)
		{
			return angle + 360;
		}

		return angle;
	}
}
