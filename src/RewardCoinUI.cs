/*
 * Shows a reward tier as a fixed set of coins and effects. Each one is enabled when the value
 * DCUtility.getPostFixOfNumberedString returns for its name is at most the given type. Init caches
 * each coin's transform, resting local position and RewardCoinAnim, and must run before
 * SetRewardCoin or the first Update. Without animation, coins snap on at rest or off 450 units
 * above it. With animation, in-tier coins tween down to rest, and the others tween up and then
 * deactivate, while Update eases each coin's rotation toward its target.
 */
using UnityEngine;

public class RewardCoinUI : MonoBehaviour {
    public GameObject[] coinObj;
    public GameObject[] effectObj;
    public iTween.EaseType inEase;
    public iTween.EaseType outEase;
    public float intTime;
    public float outTime;

    Transform[] coinTrans;
    RewardCoinAnim[] coinAnim;

    Vector3[] initPos;

    public void Init()
    {
        coinTrans = new Transform[coinObj.Length];
        coinAnim = new RewardCoinAnim[coinObj.Length];
        initPos = new Vector3[coinObj.Length];
        for (int i = 0; i < coinObj.Length; i++)
        {
            coinTrans[i] = coinObj[i].transform;
            initPos[i] = coinTrans[i].localPosition;

            coinAnim[i] = coinObj[i].GetComponent<RewardCoinAnim>();
        }
    }

    public void SetRewardCoin(int type, bool isAnim = false)
    {
        for (int i = 0; i < effectObj.Length; i++)
        {
            // With type 2, an object whose name yields 2 is on and one whose name yields 3 is off.
            bool eff = DCUtility.getPostFixOfNumberedString(effectObj[i].name) <= type;
            effectObj[i].SetActive(eff);
        }

        if (isAnim == true)
        {
            for (int i = 0; i < coinObj.Length; i++)
            {
                iTween.Stop(coinObj[i]);

                bool onCoin = DCUtility.getPostFixOfNumberedString(coinObj[i].name) <= type;
                // Every coin is activated first, so an off coin can still be seen flying out
                // before Deactive hides it.
                coinObj[i].SetActive(true);
                if (onCoin == true)
                {
                    coinAnim[i].targetRot = new Vector3(0, 0, 0);
                    iTween.MoveTo(coinObj[i], iTween.Hash(
                        "islocal", true,
                        "position", initPos[i],
                        "time", intTime * Random.Range(0.8f, 1.2f),
                        "easetype", inEase));
                }
                else
                {
                    // The int overload gives a whole-degree spin from -360 to 359.
                    coinAnim[i].targetRot = new Vector3(0, 0, Random.Range(-360, 360));
                    iTween.MoveTo(coinObj[i], iTween.Hash(
                        "islocal", true,
                        "position", initPos[i] + new Vector3(0, 450, 0),
                        "time", outTime * Random.Range(0.8f, 1.2f),
                        "easetype", outEase,
                        "oncomplete", "Deactive"));
                }
            }
        }
        else
        {
            for (int i = 0; i < coinObj.Length; i++)
            {
                iTween.Stop(coinObj[i]);

                bool onCoin = DCUtility.getPostFixOfNumberedString(coinObj[i].name) <= type;
                coinObj[i].SetActive(onCoin);

                coinAnim[i].targetRot = Vector3.zero;
                coinTrans[i].localEulerAngles = Vector3.zero;
                coinTrans[i].localPosition = (onCoin ? initPos[i] : initPos[i] + new Vector3(0, 450, 0));
            }
        }
    }

    void Update()
    {
        // Each coin's rotation eases toward its target by deltaTime * 10 of the gap per frame;
        // coinTrans is only set by Init.
        for (int i = 0; i < coinTrans.Length; i++)
        {
            coinTrans[i].localEulerAngles = Vector3.Lerp(coinTrans[i].localEulerAngles, coinAnim[i].targetRot, Time.deltaTime * 10.0f);
        }
    }
}
