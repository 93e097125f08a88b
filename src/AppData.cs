/*
 * Holds inspector-set tuning data plus fixed formulas for rewards, level experience and movement
 * stats, shared through a static Instance. The first AppData to run Awake claims Instance, and any
 * later copy destroys its own game object, so all callers read one set of arrays. Reward lookups
 * clamp the computed index into the array, so out-of-range ranks get the nearest end entry rather
 * than an exception.
 */
using UnityEngine;

public class AppData : MonoBehaviour
{
    public static AppData Instance;

    public LocalData[] localData;

    public AudioClip[] gameBGM;

    public DCCost[] vsRivalUnlockCost;

    public DCCost[] vsReward;

    public float[] footstepCorrectDist;
    public float[] footstepCorrectScale;

    public float startPushMaxSpeed;
    public float startPushAutoMaxSpeed;

    public DCCost autoPushCost;

    public int[] championCupWinPoint;
    public DCCost[] championCupHeatRetryCost;
    public DCCost[] championCupNormalHeatReward;
    public DCCost[] championCupLastHeatReward;

    public float trackCullDisatance;
    public float bgCullDistance;

    public float[] bonusCoinMultiplier;

    public int bonusGameFinishReward;

    public Material uiGrayscaleMat;

    public DCCost GetChampionCupNomalHeatReward(int rank)
    {

        // Ranks are grouped ten at a time: ranks 1–10 give index 0 and 11–20 give index 1, and
        // ranks past the last group reuse the last entry.
        return championCupNormalHeatReward[Mathf.Clamp((rank - 1) / 10, 0, championCupNormalHeatReward.Length - 1)];
    }

    public DCCost GetChampionCupLastHeatReward(int rank)
    {
        // Ranks 1–3 each get their own entry at indices 0–2. Worse ranks are grouped by ten from
        // index 3: rank 4 gives 3/10+3 = 3, rank 10 also gives 3, and rank 11 gives 4.
        if (rank <= 3)
            return championCupLastHeatReward[Mathf.Clamp(rank - 1, 0, championCupLastHeatReward.Length - 1)];
        else
            return championCupLastHeatReward[Mathf.Clamp((rank - 1)/10 + 3, 0, championCupLastHeatReward.Length - 1)];
    }

    public float GetBonusCoinMultiplier(int gameNum)
    {
        // With no multipliers configured, bonus coins are left unscaled.
        if (bonusCoinMultiplier.Length == 0)
            return 1f;

        return bonusCoinMultiplier[Mathf.Clamp(gameNum, 0, bonusCoinMultiplier.Length - 1)];
    }


    public LocalData GetLocalData(string localCode)
    {
        // Linear search that returns the first entry whose code matches, or null when there is no
        // array or no match.
        if (localData == null)
            return null;

        for (int i = 0; i < localData.Length; i++)
        {
            if (localData[i].localCode == localCode)
                return localData[i];
        }
        return null;
    }

    void Awake()
    {
        // A duplicate AppData, for example from a reloaded scene, removes itself so the existing
        // Instance stays in place.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else { Instance = this; }
    }

    public int GetRequireExpForLevel(int targetLevel)
    {
        float unitExp = 400;
        float growthRatio = 20.09f;
        // preExp and nextExp are cumulative totals of a geometric series with first term 400 and
        // ratio 1.2009. Their difference is 400 × 1.2009^targetLevel: level 0 needs 400, level 1
        // about 480, and level 2 about 577.
        float preExp = unitExp * 100 / growthRatio * (Mathf.Pow(1 + growthRatio / 100, targetLevel) - 1);
        float nextExp = unitExp * 100 / growthRatio * (Mathf.Pow(1 + growthRatio / 100, targetLevel + 1) - 1);

        return Mathf.RoundToInt(nextExp - preExp);

    }

    public float GetSpeedBonus(int level)
    {
        return level * 0.25f;
    }

    public float GetSpeed(int level)
    {
        // Linear stats by level: level 10 gives speed 30, acceleration 1.375 and start speed 12.
        return 22.5f + 0.75f * level;
    }

    public float GetAcceleration(int level)
    {
        return (0.125f) + ((0.125f) * level);
    }

    public float GetStartSpeed(int level)
    {
        return 7f + 0.5f * level;
    }
}
