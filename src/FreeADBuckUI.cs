/*
 * Shows a countdown to the next free-bucks video reward and grants the reward when the ad
 * succeeds. The last claim time is stored in GameData as an OLE Automation date. UpdateTimer turns
 * it into a realtimeSinceStartup deadline, and Update polls that deadline about five times a
 * second to switch between the countdown and ready tabs. A successful claim writes a new claim
 * time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using DCTools.Backend32.Firebase;
using DCTools.Utility;

public class FreeADBuckUI : MonoBehaviour
{

    public Text timerText;
    public Image timeGauge;


    // 타이머 제어용
    private float nextFreeBucksTime;
    public DCTab timerTab;
    private bool isAcitved;

    private bool isPressed;



    private float nextUpdateTime;


    void OnEnable()
    {
        isPressed = false;

        if (DataClass.Instance == null || !StartFlag.isStart)
            return;

        // UpdateTimer is subscribed to the claim-time change event, so the deadline is recomputed
        // whenever that event is raised while the panel is enabled.
        GameData.OnLastFreeBucksGetTimeChange.OnAction += UpdateTimer;
        nextUpdateTime = Time.realtimeSinceStartup;
        UpdateTimer(GameData.LastFreeBucksGetTime);
    }

    void OnDisable()
    {
        if (DataClass.Instance == null || !StartFlag.isStart)
            return;

        GameData.OnLastFreeBucksGetTimeChange.OnAction -= UpdateTimer;
    }

    private void UpdateTimer(double lastTime)
    {
        isAcitved = false;

        // Remaining seconds are the interval minus the elapsed minutes, times 60, floored at 0.
        // With a 10-minute interval and 4 minutes elapsed, the deadline is 360 seconds from now.
        nextFreeBucksTime = Mathf.Max(0, (float)(DCConst.freeAdBucksIntervalMin - (DateTime.Now - DateTime.FromOADate(lastTime)).TotalMinutes) * 60) + Time.realtimeSinceStartup;
        if (nextFreeBucksTime <= Time.realtimeSinceStartup)
        {
            isAcitved = true;
        }

        UpdateMode();
    }

    void UpdateMode()
    {
        if (isAcitved)
        {
            timerTab.TabSelect(1);
        }
        else
        {
            timerTab.TabSelect(0);
            // The gauge divides by a fixed 600 seconds, so 360 seconds left gives 1 - 0.6 = 0.4.
            timerText.text = DCUtility.GetTimeStringSimple(nextFreeBucksTime - Time.realtimeSinceStartup + 1);
            timeGauge.fillAmount = 1- ((nextFreeBucksTime - Time.realtimeSinceStartup) / 600);
        }
    }

    public float GetRemainTime()
    {
        return Mathf.Max(0 ,nextFreeBucksTime - Time.realtimeSinceStartup);
    }


    void Update()
    {

        if (Time.realtimeSinceStartup >= nextUpdateTime)
        {
            // The mark advances from its previous value, not from the current time, so after a
            // long stall the refresh runs once per frame until the mark catches up.
            nextUpdateTime += 0.2f;

            if (isAcitved)
            {
                if (nextFreeBucksTime > Time.realtimeSinceStartup)
                {
                    isAcitved = false;
                    UpdateMode();
                }
            }
            else
            {
                if (nextFreeBucksTime <= Time.realtimeSinceStartup)
                {
                    isAcitved = true;
                    UpdateMode();
                }

                timerText.text = DCUtility.GetTimeStringSimple(nextFreeBucksTime - Time.realtimeSinceStartup + 1);
                timeGauge.fillAmount = 1- ((nextFreeBucksTime - Time.realtimeSinceStartup) / 600);
            }
        }
    }

    public void ButtonAct_GetFreeBucks()
    {
        if (isPressed)
            return;

        // The tap is ignored while any time remains, and isPressed blocks repeats until the ad
        // callback.
        if (GetRemainTime() > 0)
            return;

        isPressed = true;
        ADSController.ShowVideo( (bool success) =>
            {
                isPressed = false;
                if (success)
                {
                    ActionGetReward();
                }
                else
                {
                    ToasterMessage.Instance.SetSimpleMessage("Sorry, there are no ads available.", string.Empty);
                }
            });
    }

    private void ActionGetReward()
    {
        ToasterMessage.Instance.SetSimpleMessage(string.Format("{0} + {1}", Localization.Get("gold"), DCConst.freeAdBucksReward), 0.5f, false, "pop");
        DataClass.Instance.userData.AddCost(DCCostType.bucks, DCConst.freeAdBucksReward);
        GameData.LastFreeBucksGetTime = DateTime.Now.ToOADate();
        DataClass.Instance.SaveUserData();            

    }

}
