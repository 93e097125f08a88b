/*
 * Shows a turn-acceleration gauge while GameData.destinationPoint is positive and hides it when
 * the value is negative. The gauge fills while the control axis points the way the track state
 * expects, and the anchor is mirrored for track states other than 1. Each entry into the area
 * records a time, and 0.25 s later a tip counter may advance. On a later entry, with the turnAccel
 * flag not yet set, TipManager is asked once for the turnAccel tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnAccelIndicator : MonoBehaviour
{
    public Image gauge;

    public GameObject anchor;

    public Transform actionFxTrans;

    public GameObject accActivePrefab;

    public static TurnAccelIndicator Instance = null;

    protected Transform trans;

    protected bool isShown = false;

    protected int tipCount = 0;

    protected float areaEnterTime = 0;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        areaEnterTime = 0;

        trans = anchor.transform;
        isShown = (DataClass.Instance.userData.GetFlag("turnAccel") > 0);
        tipCount = 0;
    }

    public void PopFx()
    {
        PoolManagerUtility.Spawn(string.Empty, accActivePrefab, actionFxTrans.transform.position, Quaternion.identity);
    }

    void Update()
    {
        // A destinationPoint of exactly zero changes nothing, so the anchor keeps its last state.
        if (GameData.destinationPoint > 0)
        {
            trans.localPosition = NoiseAnim.GetNoiseAnimScaled(0.75f, 0.75f, 0);
            // Lerp runs from 1.5 at 0 to 1 at 1, so 0.5 gives a scale of 1.25.
            actionFxTrans.localScale = Vector3.Lerp(Vector3.one * 1.5f, Vector3.one, GameData.destinationPoint);

            if (GameData.trackState == 1)
            {
                trans.localScale = Vector3.one;
                // Holding the axis fills the gauge at 5 per second, full in 0.2 s; any frame with
                // the axis the other way resets it to 0.
                if (GameData.controlAxis > 0)
                    gauge.fillAmount += Time.deltaTime * 5;
                else
                    gauge.fillAmount = 0;
            }
            else
            {
                trans.localScale = new Vector3(-1, 1, 1);
                if (GameData.controlAxis < 0)
                    gauge.fillAmount += Time.deltaTime * 5;
                else
                    gauge.fillAmount = 0;
            }

            if (anchor.activeSelf == false)
            {
                areaEnterTime = Time.time;
                anchor.SetActive(true);
            }
        }
        else if (GameData.destinationPoint < 0)
        {
            if (anchor.activeSelf == true)
            {
                anchor.SetActive(false);
                areaEnterTime = 0;
            }
        }

        // areaEnterTime is 0 outside the area, so this check fires once per entry and then clears
        // the time.
        if (isShown == false && areaEnterTime > 0 && Time.time > areaEnterTime + 0.25f)
        {
            // The tip is requested only once tipCount is above 0, which takes an earlier entry
            // with the wallIndicator flag at 0 or more. After the request, isShown blocks further
            // requests until OnEnable rereads the flag.
            if (tipCount > 0)
            {
                GameObject newTip = TipManager.Instance.CheckTip("turnAccel");

                if (newTip != null)
                {
                    TipTurnAccel tip = newTip.GetComponent<TipTurnAccel>();
                    tip.Init(gauge.transform.position);
                }

                isShown = true;
            }

            if (DataClass.Instance.userData.GetFlag("wallIndicator") >= 0)
                tipCount++;

            areaEnterTime = 0;
        }
    }
}
