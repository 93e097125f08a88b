/*
 * In-run timer and speedometer. While the run state is Run or Push and time is not paused, Update
 * shows the elapsed time and computes speed from a ring buffer of the last ten sled positions and
 * times. It then records the current sample. On Goal, the timer is set once to end time minus
 * start time, and OnEnable subscribes to run-state changes and clears the buffer.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayHudUI : MonoBehaviour
{
    public Text timeText;
    public Text speedText;

    Vector3[] posArray;
    float[] timeArray;

    int writePoint;
    
    void OnEnable()
    {
        if (SubGameControl.Instance == null) return;

        SubGameControl.Instance.OnRunStateChange.OnAction += OnRunStateChange;
        ResetTimeCheckArray();
        UpdateTime(timeText, 0);
        UpdateSpeed(speedText, 0);
    }

    void ResetTimeCheckArray()
    {
        if (posArray == null)
        {
            // The buffers are allocated on first use and reused; a time of -1 marks an empty slot.
            posArray = new Vector3[10];
        }

        if (timeArray == null)
        {
            timeArray = new float[10];
        }

        writePoint = 0;
        for (int i = 0; i < posArray.Length; i++)
        {
            posArray[i] = Vector3.zero;
            timeArray[i] = -1;
        }
    }

    void OnDisable()
    {
        if (SubGameControl.Instance == null) return;

        SubGameControl.Instance.OnRunStateChange.OnAction -= OnRunStateChange;
    }

    void OnRunStateChange(SubGameControl.RunState runState)
    {
        if (runState == SubGameControl.RunState.Goal)
        {
            UpdateTime(timeText, GameData.endTime - GameData.startTime);
        }
    }

    void UpdateSpeed(Text label, float speedNum)
    {
        int speedInt = (int)speedNum;
        // The fraction is truncated, not rounded: 12.345 shows "12" then "34".
        int speedDe = (int)((speedNum - speedInt) * 100);
        label.text = string.Format("{0}.<size=48>{1:00}km/h</size>", speedInt, speedDe);
    }

    void UpdateTime(Text label, float timeNum)
    {
        int timeInt = (int)timeNum;
        int timeDe = (int)((timeNum - timeInt) * 100);
        label.text = string.Format("{0}.<size=48>{1:00} sec</size>", timeInt, timeDe);
    }

    float GetSpeed()
    {
        float allDist = 0;
        float allTime = 0;

        Vector3 oldPos = Vector3.zero;
        float oldTime = 0;
        bool firstFound = false;

        for (int i = 0; i < posArray.Length; i++)
        {
            // Starting at writePoint walks from the oldest slot to the newest, because writePoint
            // is the next slot to be overwritten. Before the buffer fills, the leading empty slots
            // are skipped.
            int arrayPoint = (writePoint + i) % posArray.Length;
            if (firstFound == true)
            {
                // This sums the gaps between consecutive samples, so the result is total distance
                // over total time across the window.
                allTime += (timeArray[arrayPoint] - oldTime);
                allDist += Vector3.Distance(posArray[arrayPoint], oldPos);

                oldPos = posArray[arrayPoint];
                oldTime = timeArray[arrayPoint];
            }

            if (firstFound == false && timeArray[arrayPoint] >= 0)
            {
                firstFound = true;
                oldPos = posArray[arrayPoint];
                oldTime = timeArray[arrayPoint];
            }
        }

        // With fewer than two samples no time has passed, and the speed reads 0.
        if (allTime == 0) return 0;
        return allDist / allTime;
    }

    void Update()
    {
        if (SubGameControl.Instance.runState == SubGameControl.RunState.Run || SubGameControl.Instance.runState == SubGameControl.RunState.Push)
        {
            if (Time.timeScale > 0)
            {
                UpdateTime(timeText, Time.time - GameData.startTime);
                // The factor 4 is applied for display: 5 units over 0.5 seconds gives 10 per
                // second, shown as 40.00.
                UpdateSpeed(speedText, GetSpeed() * 4);
                
                // The sample is stored after the speed is computed, so the reading covers the
                // earlier frames only.
                posArray[writePoint] = PathMoveControl.Instance.sledObj.position;
                timeArray[writePoint] = Time.time;
                writePoint = (writePoint + 1) % posArray.Length;
            }
        }
    }

    void BackEvent()
    {
        GameObject pauseObj = GameObjectProvider.Instance.GetObject("inGamePause");
        if (pauseObj.activeSelf)
        {
            GameObjectProvider.Instance.QuitObject(pauseObj);
        }
        else
        {
            GameObjectProvider.Instance.StartupObject(pauseObj);
        }
    }
}
