/*
 * Shows the player's level, experience against the requirement, speed bonus and experience gauge,
 * each only when its widget is assigned. It listens to the level-change event while enabled. Both
 * that event and OnLocalize simply redraw everything.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelExpUI : MonoBehaviour
{
    public Text levelNumText;
    public string levelNumFormat;
    public Text expNumText;
    public Text speedBonusText;
    public Image expGauge;

    void OnEnable()
    {
        // OnDisable uses the same guard, so subscribing and unsubscribing happen under the same
        // conditions.
        if (DataClass.Instance == null || StartFlag.isStart == false) return;
        
        DataClass.Instance.userData.OnLevelChange.OnAction += UpdateLevel;
        UpdateUI();
    }

    void OnDisable()
    {
        if (DataClass.Instance == null || StartFlag.isStart == false) return;
      
        DataClass.Instance.userData.OnLevelChange.OnAction -= UpdateLevel;
    }

    void OnLocalize()
    {
        UpdateUI();
    }

    void UpdateLevel(int level, int levelGap)
    {
        UpdateUI();
    }

    void UpdateUI()
    {
        UserData _userData = DataClass.Instance.userData;
        AppData _appData = AppData.Instance;
        if (levelNumText != null)
        {
            if (!string.IsNullOrEmpty(levelNumFormat))
            {
                // Level is shown one-based: with format "{0}" and Level 4, this reads the
                // upper-cased localized "level" followed by "5".
                levelNumText.text = Localization.Get("level").ToUpper() + " " + string.Format(levelNumFormat, _userData.Level + 1);
            }
            else
            {
                levelNumText.text = (_userData.Level + 1).ToString();
            }
        }
        if (expNumText != null)
        {
            // The requirement of the current Level, as the level-up and the gauge below use.
            expNumText.text = string.Format("{0}/{1}", _userData.Exp, _appData.GetRequireExpForLevel(_userData.Level));
        }
        if (speedBonusText != null)
        {
            speedBonusText.text = string.Format("+{0:0.00}%", AppData.Instance.GetSpeedBonus(_userData.Level));
        }
        if (expGauge != null)
        {
            // Level 29 and above is drawn as a full green gauge instead of the yellow progress
            // fill.
            expGauge.color = (_userData.Level >= 29) ? new Color(0, 1, 0, 1) : new Color(1,0.9f,0,1);
            // The float cast avoids integer division: 150 of 300 gives 0.5.
            expGauge.fillAmount = (_userData.Level >= 29) ? 1 : (float)_userData.Exp / AppData.Instance.GetRequireExpForLevel(_userData.Level);
        }
    }
}
