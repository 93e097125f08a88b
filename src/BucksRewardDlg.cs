/*
 * Fills a reward dialog with a message, a bucks count and an optional experience gain before it is
 * shown.
 */
using UnityEngine.UI;

using DCTools.Anim;
using DCTools.Sound;
using DCTools.Utility;
using DCTools.Manager;


public class BucksRewardDlg : DCAnimateClose
{
    public Text msgText;

    public Text bonusText;
    public Text expText;

    public void Init(string bonusMsg, int bonusBucksNum, int expNum)
    {
        msgText.text = bonusMsg;
        bonusText.text = string.Format("<size=72>x </size>{0}", bonusBucksNum);
        // The experience label is optional; when it is not assigned, expNum is ignored.
        if (expText != null)
        {
            expText.text = string.Format("+{0}", expNum);
        }
    }

 }
