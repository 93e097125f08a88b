/*
 * Computes pace positions along the race path. Medal positions move linearly from the ready point
 * to the goal over each medal's pass time. Last-run and best-run positions move checkpoint by
 * checkpoint, using recorded phase times and path percents. OnEnable loads these records and must
 * run before the getters are called. Update passes the gap between the two run positions to the
 * last-run marker.
 */
using UnityEngine;
using System.Collections.Generic;

public class MedalPos : MonoBehaviour
{
    public MedalPosSlot[] medalPosSlot;

    float[] medalRecord;

    PathMoveControl pm;
    TrackSpecControl ts;
    List<float> lastPhaseTime;
    List<float> bestPhaseTime;
    List<float> phasePercent;

    public LastPosSlot lastPosSlot;
    int lastIndex;
    int bestIndex;
    float lastPercent;
    float bestPercent;

    float trackStartPercent;
    float trackGoalPercent;

    void Awake()
    {
        medalRecord = new float[3];
    }

    public Vector3 GetMedalPos(int medalNum)
    {
        float playTime = Time.time - GameData.startTime;
        // Elapsed time over the record is clamped to 0..1. With a record of 40, 10 seconds played,
        // ready 0.1 and end 0.9, the percent is 0.3.
        float percent = Mathf.Lerp(trackStartPercent, trackGoalPercent, Mathf.InverseLerp(0, medalRecord[medalNum], playTime));

        return iTween.PointOnPath(pm.pathArray, percent);
    }

    /// <summary>
    /// type 0 = last, 1=best
    /// </summary>
    public Vector3 GetPhasePos(int type)
    {
        List<float> resultList = (type == 0) ? lastPhaseTime : bestPhaseTime;
        int thisIndex = (type == 0) ? lastIndex : bestIndex;
        
        if (resultList == null || resultList.Count == 0) return Vector3.zero;
        float playTime = Time.time - GameData.startTime;

        // The index advances by at most one per call and is stored, so a jump past several
        // checkpoints is caught up over later calls. The clamp lets this check read the last time
        // once the index equals Count.
        if (playTime > resultList[Mathf.Clamp(thisIndex, 0, resultList.Count - 1)])
        {
            thisIndex = Mathf.Clamp(thisIndex + 1, 0, resultList.Count);
        }

        float percent;
        if (thisIndex >= resultList.Count)
        {
            // Past every checkpoint, the position holds at the final checkpoint's percent.
            percent = phasePercent[thisIndex - 1];
        }
        else if (thisIndex == 0)
        {
            percent = Mathf.Lerp(ts.trackReadyPtg, phasePercent[0], Mathf.InverseLerp(0, resultList[0], playTime));
        }
        else
        {
            // Between checkpoints: with times 10 and 25, percents 0.3 and 0.7, and 17.5 seconds
            // played, the percent is 0.5.
            percent = Mathf.Lerp(phasePercent[thisIndex - 1], phasePercent[thisIndex], Mathf.InverseLerp(resultList[thisIndex - 1], resultList[thisIndex], playTime));
        }

        if (type == 0)
        {
            lastPercent = percent;
            lastIndex = thisIndex;
        }
        else
        {
            bestPercent = percent;
            bestIndex = thisIndex;
        }

        return iTween.PointOnPath(pm.pathArray, percent);
    }

    void OnEnable()
    {
        lastIndex = bestIndex = 0;

        SeasonStatic ss = GameData.GetCurrentSeasonStatic();

        for (int i = 0; i < 3; i++)
        {
            medalRecord[i] = ss.GetPassRecord(GameData.selectedStageNum, i);
            medalPosSlot[i].Init(i);
        }
        pm = PathMoveControl.Instance;
        ts = TrackSpecControl.Instance;

        trackStartPercent = ts.trackReadyPtg;
        trackGoalPercent = ts.trackEndPtg;
        
        // Stage data is used when it has a last time; otherwise the season's phase records are
        // used. CleanPhaseRecord runs before the lists are read.
        if (GameData.GetCurrentStageData().lastTime > 0)
        {
            StageData stageData = GameData.GetCurrentStageData();
            stageData.CleanPhaseRecord();
            

            lastPhaseTime = DCUtility.DeepCopy<List<float>>(stageData.lastPhaseTime);
            bestPhaseTime = DCUtility.DeepCopy<List<float>>(stageData.bestPhaseTime);
            phasePercent = DCUtility.DeepCopy<List<float>>(stageData.phasePercent);
        }
        else
        {
            SeasonData seasonData = GameData.GetCurrentSeasonData();
            seasonData.CleanPhaseRecord();

            lastPhaseTime = DCUtility.DeepCopy<List<float>>(seasonData.lastPhaseTime);
            bestPhaseTime = DCUtility.DeepCopy<List<float>>(seasonData.bestPhaseTime);
            phasePercent = DCUtility.DeepCopy<List<float>>(seasonData.phasePercent);
        }
    }

    void Update()
    {
        if (lastPosSlot != null)
        {
            // A best-run percent 0.005 ahead of the last-run percent gives a multiplier of 0.5.
            lastPosSlot.alphaMulti = (bestPercent - lastPercent) * 100;
        }
    }
}
