/*
 * Turns left and right presses, from on-screen buttons or the Left and Right input buttons, into
 * steering values in GameData while the sub-game is in "run". controlAxis holds the raw direction,
 * and horAxis ramps toward it at controlAxisSpeed per second. The button visuals show only while
 * held and jitter with noise. A control sound fades in and out, with its pitch taken from the path
 * mover's acceleration.
 */
using DCTools.Anim;
using DCTools.Sound;
using UnityEngine;
using UnityEngine.UI;

public class UIDirControl : MonoBehaviour
{

    public AudioSource controlSound;

    public float controlMaxVolume;

    public float controlAxisSpeed = 1f;

    public GameObject leftBtn;
    public GameObject rightBtn;

    public Text leftText;
    public Text rightText;

    private Transform leftBtnTrans;
    private Transform RightBtnTrans;

    private Vector3 leftBtnLocalPos;
    private Vector3 rightBtnLocalPos;

    public AnimationCurve controlPitch;

    private bool leftTrigger;
    private bool rightTrigger;

    private float vol;
    private float volLerp;

    void OnEnable()
    {
        leftBtnTrans = leftBtn.transform;
        RightBtnTrans = rightBtn.transform;

        // The resting positions are cached so the per-frame noise offset is added to a fixed base
        // and does not accumulate.
        leftBtnLocalPos = leftBtnTrans.localPosition;
        rightBtnLocalPos = RightBtnTrans.localPosition;

        controlSound.volume = 0;

        rightTrigger = leftTrigger = false;

        rightBtn.SetActive(rightTrigger);
        leftBtn.SetActive(leftTrigger);

        vol = volLerp = 0;

        leftText.gameObject.SetActive(false);
        rightText.gameObject.SetActive(false);
    }

    void OnDisable()
    {

    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Releases both directions on pause, so a press whose release was missed while paused does
        // not stay held.
        rightTrigger = leftTrigger = false;

        rightBtn.SetActive(rightTrigger);
        leftBtn.SetActive(leftTrigger);
    }

    void Update()
    {
        if (!SubGameControl.Instance.fsm.ActiveStateName.Equals("run"))
            return;


        leftBtnTrans.localPosition = leftBtnLocalPos + NoiseAnim.GetNoiseAnimScaled(5, 5, 0);
        RightBtnTrans.localPosition = rightBtnLocalPos + NoiseAnim.GetNoiseAnimScaled(5, 5, 0);

        KeyControl();

        // Both pressed counts the same as none, and the axis returns toward zero.
        if (leftTrigger == rightTrigger)
        {
            GameData.controlAxis = 0;
            if (GameData.horAxis != 0)
            {
                bool beforeAxisRight = GameData.horAxis > 0;
                GameData.horAxis += Time.deltaTime * controlAxisSpeed * (GameData.horAxis < 0 ? 1 : -1);
                // If the step crosses zero the axis snaps to 0. At 0.05 with speed 1 and a 0.1 s
                // frame, 0.05 - 0.1 = -0.05 flips sign and becomes 0.
                GameData.horAxis = (beforeAxisRight != GameData.horAxis > 0 ? 0 : GameData.horAxis);
            }
        }
        else if (leftTrigger)
        {
            GameData.controlAxis = -1;
            // Held input ramps toward the end of the range and stops at -1 or 1.
            GameData.horAxis = Mathf.Max(-1, GameData.horAxis - Time.deltaTime * controlAxisSpeed);
        }
        else if (rightTrigger)
        {
            GameData.controlAxis = 1;
            GameData.horAxis = Mathf.Min(1, GameData.horAxis + Time.deltaTime * controlAxisSpeed);
        }

        vol = leftTrigger || rightTrigger ? controlMaxVolume : 0;

        // The volume rises at rate 20 and falls at rate 5, so the sound fades in faster than it
        // fades out.
        volLerp = Mathf.Lerp(volLerp, vol, (volLerp < vol ? 20 : 5) * Time.deltaTime);

        // With effect volume at zero the source keeps the volume set in OnEnable; pitch falls back
        // to 1 when there is no PathMoveControl.
        if (SettingData.Instance != null && SettingData.Instance.effectVolume > 0)
        {
            controlSound.volume = volLerp;
            controlSound.pitch = PathMoveControl.Instance != null ? controlPitch.Evaluate(PathMoveControl.Instance.acceleration) : 1;
        }

    }

    void KeyControl()
    {
        if (Input.GetButtonDown("Right"))
        {
            PointDownRight();
        }
        if (Input.GetButtonDown("Left"))
        {
            PointDownLeft();
        }

        if (Input.GetButtonUp("Right"))
        {
            PointUpRight();
        }
        if (Input.GetButtonUp("Left"))
        {
            PointUpLeft();
        }

        if (Input.GetButtonUp("Jump"))
        {
            // Releasing Jump restores the normal time scale.
            Time.timeScale = 1;
        }

    }

    public void PointDownLeft()
    {
        leftTrigger = true;
        leftBtn.SetActive(leftTrigger);
    }

    public void PointDownRight()
    {
        rightTrigger = true;
        rightBtn.SetActive(rightTrigger);

    }

    public void PointUpLeft()
    {
        leftTrigger = false;
        leftBtn.SetActive(leftTrigger);

    }

    public void PointUpRight()
    {
        rightTrigger = false;
        rightBtn.SetActive(rightTrigger);

    }
}
