/*
 * Fills the level-up dialog from a zero-based level index, so index 4 shows level 5. It also shows
 * that level's speed bonus to two decimals and the fixed coin reward.
 */
using UnityEngine.UI;

using DCTools.Anim;
using DCTools.Sound;
using DCTools.Utility;
using DCTools.Manager;


public class NewLevelDlg : DCAnimateClose
{
    public Text levelNumText;
    public Text bonusText;
    public Text coinText;



     public void Init(int levelNum)
    {

        levelNumText.text = (levelNum + 1).ToString();
        bonusText.text = string.Format("( {0} + {1:0.00}% )", Localization.Get("speed").ToUpper(), AppData.Instance.GetSpeedBonus(levelNum));
        coinText.text = string.Format("+{0}", DCConst.levelUpCoinReward);
    }


}
