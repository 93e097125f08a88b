/*
 * Shows a coin amount as a pile of child coins spread over several groups, and animates coins in
 * and out as the amount changes. Init records each child's resting position and hides it. Per
 * group, inNumberTable and outNumberTable count the shown and hidden coins, and the two always sum
 * to that group's child count. SetCoin moves units between the tables in random groups, then
 * either snaps the coins to the new state or tweens the changed ones between their rest position
 * and a source point. Update eases each coin's rotation and scale and drains a queue of pooled
 * extra coins. Init must run before SetCoin, and before Update does anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardCoinControl : MonoBehaviour {
    public AnimationCurve coinScaleCurve;
    public iTween.EaseType inEaseType;
    public iTween.EaseType outEaseType;
    public float speed = 50;
    public Transform[] coinGroup;

    public int extraCoinSpawnNum;
    public GameObject extraCoinPrefab;

    /// <summary>
    /// Resting local position of each coin, indexed [group][child index], as recorded by Init.
    /// </summary>
    public List<List<Vector3>> initPos;

    List<RewardCoinAnim> coinAnim;
    List<Transform> eachCoin;

    /// <summary>
    /// Per group, how many coins are shown. A coin is shown when its child index is below this
    /// count.
    /// </summary>
    int[] inNumberTable;
    /// <summary>
    /// Per group, how many coins are hidden. Starts at the group's child count.
    /// </summary>
    int[] outNumberTable;

    /// <summary>
    /// Time after which Update may spawn the next queued extra coin. It advances by 0.05 at each
    /// spawn step.
    /// </summary>
    float nextExtraCoinUpdateTime;

    /// <summary>
    /// One queued extra-coin flight: the world start and end points, the message sent when the path
    /// ends, and the ease.
    /// </summary>
    private class ExtraCoinAnimStack
    {
        public Vector3 fromPos;
        public Vector3 toPos;
        public string endAction;
        public iTween.EaseType easeType;
        public ExtraCoinAnimStack(Vector3 _fromPos, Vector3 _toPos, string _endAction, iTween.EaseType _easeType)
        {
            fromPos = _fromPos;
            toPos = _toPos;
            endAction = _endAction;
            easeType = _easeType;
        }
    }

    List<ExtraCoinAnimStack> extraCoinAnimStack;

    /// <summary>
    /// Drops any extra coins queued before the object was disabled and restarts the spawn clock at
    /// the current time. Without this, after a pause Update would spawn one coin per frame until
    /// the clock caught up.
    /// </summary>
    void OnEnable()
    {
        if (extraCoinAnimStack != null)
            extraCoinAnimStack.Clear();
        else
            extraCoinAnimStack = new List<ExtraCoinAnimStack>();

        nextExtraCoinUpdateTime = Time.time;
    }

    /// <summary>
    /// Names every child "outCoin", because SetCoin's animated branch uses the name to tell shown
    /// coins from hidden ones.
    /// </summary>
    public void Init()
    {
        coinAnim = new List<RewardCoinAnim>();
        eachCoin = new List<Transform>();

        inNumberTable = new int[coinGroup.Length];
        outNumberTable = new int[coinGroup.Length];

        initPos = new List<List<Vector3>>();
        for (int i = 0; i < coinGroup.Length; i++)
        {
            inNumberTable[i] = 0;
            outNumberTable[i] = coinGroup[i].childCount;

            List<Vector3> listPos = new List<Vector3>();
            for (int j = 0; j < coinGroup[i].childCount; j++)
            {
                Transform coin = coinGroup[i].GetChild(j);

                coin.name = "outCoin";
                listPos.Add(coin.localPosition);
                coin.gameObject.SetActive(false);

                RewardCoinAnim anim = coin.GetComponent<RewardCoinAnim>();
                coinAnim.Add(anim);
                // A zero scale progress starts each coin collapsed, so Update draws it at the
                // curve's value for 0.
                anim.targetScaleLerp = anim.targetScaleFactor = 0;
                eachCoin.Add(coin);
            }

            initPos.Add(listPos);
        }
    }

    /// <summary>
    /// Picks a random group whose count is positive. It draws random in [0, length) and walks the
    /// groups cyclically, returning the group where it has passed that many positive entries.
    /// Example: counts {0,2,1} with random 2 hit group 1, then group 2, then group 1 again, so it
    /// returns 1. Misses reset on each hit, so a full lap of zeros returns -1.
    /// </summary>
    int GetRandomGroup(int[] group)
    {
        int ret = 0;
        int hit = 0;
        int miss = 0;
        int random = Random.Range(0, group.Length);

        while (true)
        {
            if (group[ret] > 0)
            {
                miss = 0;
                if (hit >= random)
                {
                    return ret;
                }

                hit++;
            }
            else
            {
                miss++;
                if (miss >= group.Length)
                    return -1;
            }

            ret = (group.Length > 0 ? (ret + 1) % group.Length : 0);
        }
    }

    void TweenCoin(GameObject coin, Vector3 pos, iTween.EaseType ease, string endAction)
    {
        DCUtility.soundPopAtOrigin("coin", Random.Range(1f, 1.1f));

        iTween.Stop(coin.gameObject);

        iTween.MoveTo(coin, iTween.Hash(
                "position", pos,
                "islocal", true,
                "speed", speed * Random.Range(0.5f, 1.2f),
                "easetype", ease,
                string.IsNullOrEmpty(endAction) ? string.Empty : "oncomplete", endAction));
    }

    void ExtraCoinAnim(Vector3 fromPos, Vector3 toPos, iTween.EaseType ease)
    {
        for (int i = 0; i < extraCoinSpawnNum; i++)
        {
            extraCoinAnimStack.Add(new ExtraCoinAnimStack(fromPos, toPos, "Complete", ease));
        }
    }

    /// <summary>
    /// Brings the shown total to coinNum by moving one unit per step, from the hidden table to the
    /// shown one when increasing or back when decreasing. Each step uses a random group that still
    /// has a unit to give. Example: shown total 3 and coinNum 5 take two steps. If no group can
    /// give, the loop stops early, so a coinNum above the total child count is capped.
    /// </summary>
    public void SetCoin(int coinNum, bool isAnim = false, params Vector3[] coinSources)
    {
        int sum = 0;
        for (int i = 0; i < inNumberTable.Length; i++)
            sum += inNumberTable[i];

        // Equal totals return at once, so a repeated call neither restarts tweens nor re-snaps
        // coins.
        if (coinNum == sum)
            return;

        // Arrays are reference types, so these locals alias the member tables and the changes
        // below write straight into them.
        int[] fromGroup = (coinNum > sum ? outNumberTable : inNumberTable);
        int[] toGruop = (coinNum > sum ? inNumberTable : outNumberTable);

        int random;
        for (int i = 0; i < Mathf.Abs(coinNum - sum); i++)
        {
            random = GetRandomGroup(fromGroup);
            if (random < 0)
                break;

            fromGroup[random]--;
            toGruop[random]++;
        }

        if (isAnim == false)
        {
            // COIN 대기 상태 (target <-> orgin)
            for (int i = 0; i < coinGroup.Length; i++)
            {
                for (int j = 0; j < coinGroup[i].childCount; j++)
                {
                    Transform coin = coinGroup[i].GetChild(j);
                    GameObject coinObj = coin.gameObject;

                    // Stops any running tween so a coin in mid-flight does not keep moving after
                    // it is snapped.
                    iTween.Stop(coinObj);

                    // j < count means count coins appear; this same test is used in the animated
                    // branch.
                    if (j < inNumberTable[i])
                    {
                        coin.name = "inCoin";
                        coin.localPosition = initPos[i][j];

                        RewardCoinAnim anim = coinObj.GetComponent<RewardCoinAnim>();

                        anim.targetRot = Vector3.zero;
                        // Both scale values are set to 1, so Update does not ease the coin up from
                        // a smaller size.
                        anim.targetScaleFactor = anim.targetScaleLerp = 1.0f;
                        coin.localEulerAngles = Vector3.zero;
                        coin.localScale = Vector3.one;

                        coinObj.SetActive(true);
                    }
                    else
                    {
                        coin.name = "outCoin";
                        coinObj.SetActive(false);
                    }
                }
            }
        }
        else
        {
            // COIN 증감 애니메이션 상태
            int rndCoinIdx = 0;
            for (int i = 0; i < coinGroup.Length; i++)
            {
                for (int j = 0; j < coinGroup[i].childCount; j++)
                {
                    Transform coin = coinGroup[i].GetChild(j);
                    GameObject coinObj = coin.gameObject;

                    // A coin is tweened in only when its index now falls within the shown count
                    // and its name still says it was out. Coins already named "inCoin" are left
                    // alone.
                    if (j < inNumberTable[i] && coinObj.name == "outCoin")
                    {
                        // A coin that is still visible, for example one flying out, returns from
                        // where it is. A hidden coin is first placed 500 units above its rest spot
                        // when there are no sources, otherwise at the next source point in the
                        // parent's space plus a random offset.
                        if (coinObj.activeSelf == false)
                        {
                            coin.localPosition =
                                coinSources.Length == 0 ? (initPos[i][j] + new Vector3(0, 500, 0)) : coin.parent.InverseTransformPoint(coinSources[rndCoinIdx]) +
                                GetRansomOffset();

                            // Sources are used round robin across both incoming and outgoing
                            // coins, so with three sources the fourth changed coin reuses the
                            // first.
                            rndCoinIdx = (coinSources.Length > 0 ? (rndCoinIdx + 1) % coinSources.Length : 0);
                        }

                        coinObj.name = "inCoin";
                        coinObj.SetActive(true);

                        RewardCoinAnim anim = coinObj.GetComponent<RewardCoinAnim>();
                        anim.targetRot = Vector3.zero;
                        anim.targetScaleFactor = 1;

                        TweenCoin(coinObj, initPos[i][j], inEaseType, "SoundPop");
                        // Queues extraCoinSpawnNum decorative coins over the same world-space
                        // span; Update releases them later, one per step.
                        if (extraCoinPrefab != null)
                            ExtraCoinAnim(coin.position, coin.parent.TransformPoint(initPos[i][j]), inEaseType);
                    }
                    else if (j >= inNumberTable[i] && coinObj.name == "inCoin" && coinObj.activeSelf == true)
                    {
                        // An outgoing coin gets a random spin and a zero scale target, then flies
                        // to an exit point chosen the same way and is hidden by its Deactive
                        // callback.
                        coin.name = "outCoin";

                        RewardCoinAnim anim = coinObj.GetComponent<RewardCoinAnim>();
                        anim.targetRot = new Vector3(0, 0, Random.Range(-180f, 180f));
                        anim.targetScaleFactor = 0;

                        Vector3 orgPos = coinSources.Length == 0 ? (initPos[i][j] + new Vector3(0, 500, 0)) : coin.parent.InverseTransformPoint(coinSources[rndCoinIdx]) +
                            GetRansomOffset();
                        TweenCoin(coinObj, orgPos, outEaseType, "Deactive");

                        rndCoinIdx = (coinSources.Length > 0 ? (rndCoinIdx + 1) % coinSources.Length : 0);

                        if (extraCoinPrefab != null)
                            ExtraCoinAnim(coin.position, coin.parent.TransformPoint(orgPos), outEaseType);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so x falls in -50..49 and y in
    /// -10..9.
    /// </summary>
    Vector3 GetRansomOffset()
    {
        return new Vector3(Random.Range(-50, 50), Random.Range(-10, 10), 0);
    }

    void Update()
    {
        if (coinAnim == null)
            return;

        for (int i = 0; i < coinAnim.Count; i++)
        {
            // Lerp with t = deltaTime * 10 closes a share of the gap each frame, about 17% at 60
            // fps, so rotation eases toward targetRot instead of jumping.
            eachCoin[i].localEulerAngles = Vector3.Lerp(eachCoin[i].localEulerAngles, coinAnim[i].targetRot, Time.deltaTime * 10.0f);

            // Scale progress eases at half that rate, and the curve maps this progress to the
            // drawn scale.
            coinAnim[i].targetScaleLerp = Mathf.Lerp(coinAnim[i].targetScaleLerp, coinAnim[i].targetScaleFactor, Time.deltaTime * 5.0f);
            eachCoin[i].localScale = Vector3.one * coinScaleCurve.Evaluate(coinAnim[i].targetScaleLerp);
        }

        // At most one queued coin spawns per frame while the clock advances a fixed 0.05, so at
        // low frame rates the spacing becomes one frame.
        if (Time.time > nextExtraCoinUpdateTime)
        {
            nextExtraCoinUpdateTime += 0.05f;
            if (extraCoinAnimStack.Count > 0)
            {
                ExtraCoinAnimStack stack = extraCoinAnimStack[0];

                GameObject extraCoin = PoolManagerUtility.Spawn(string.Empty, extraCoinPrefab, stack.fromPos, Quaternion.identity).gameObject;

                // The path bends through the midpoint of the two ends with up to 0.1 of random
                // jitter in x and y. It ends by sending stack.endAction (Complete), which despawns
                // the coin.
                iTween.MoveTo(extraCoin, iTween.Hash(
                    "path", new Vector3[] { stack.fromPos, Vector3.Lerp(stack.toPos, stack.fromPos, 0.5f) + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0), stack.toPos },
                    "islocal", false,
                    "speed", (speed / 30f) * Random.Range(0.5f, 1.2f),
                    "easetype", stack.easeType,
                    "oncomplete", stack.endAction));

                extraCoinAnimStack.RemoveAt(0);
            }
        }
    }
}
