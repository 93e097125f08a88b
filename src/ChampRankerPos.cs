/*
 * Gives the path position of up to three champion-cup top racers at the current play time.
 * OnEnable loads their recorded times and initialises one slot per rank. GetRankerPos then maps
 * elapsed time through the season's idle-run curve to a path percent.
 */
using UnityEngine;

public class ChampRankerPos : MonoBehaviour
{
    public AnimationCurve timePerCurve;
    public ChampRankerPosSlot[] champPosSlot;

    float[] champRecord;

    PathMoveControl pm;
    TrackSpecControl ts;

    float trackStartPercent;
    float trackGoalPercent;

    void Awake()
    {
        champRecord = new float[3];
    }

    public Vector3 GetRankerPos(int rankNum)
    {
        // A zero record marks an empty rank slot, and that slot gets Vector3.zero.
        if (champRecord[rankNum] == 0) return Vector3.zero;

        float playTime = Time.time - GameData.startTime;
        // InverseLerp clamps to 0..1: with a record of 60 and 30 seconds played, the curve is
        // sampled at 0.5.
        float percent = timePerCurve.Evaluate(Mathf.InverseLerp(0, champRecord[rankNum], playTime));

        return iTween.PointOnPath(pm.pathArray, percent);
    }

    void RemoveAllKey(AnimationCurve ac)
    {
        // Keys are removed from the last index down, so the indices still to be removed stay
        // valid.
        int endInt = ac.keys.Length - 1;
        for (int i = endInt; i >= 0; i--)
        {
            ac.RemoveKey(i);
        }
    }

    void OnEnable()
    {
        timePerCurve = GameData.GetCurrentSeasonStatic().GetIdleRunCurve();
        
        for (int i = 0; i < 3; i++)
        {
            if (i >= GameData.championCupTopContryID.Count)
            {
                champRecord[i] = 0;
                champPosSlot[i].Init(-1, 0);
            }
            else
            {
                champRecord[i] = GameData.championCupTopTime[i];
                champPosSlot[i].Init(i, GameData.championCupTopContryID[i]);
            }
        }

        pm = PathMoveControl.Instance;
        ts = TrackSpecControl.Instance;

        trackStartPercent = ts.trackReadyPtg;
        trackGoalPercent = ts.trackEndPtg;
    }
}
