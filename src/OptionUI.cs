/*
 * Options panel for music, sound effects, tips and language. Each toggle button flips a
 * SettingData value between 0 and 1, and UpdateUI mirrors each value into its tab, where index 1
 * means on. Turning tips on or off rewrites every listed tip flag and saves user data. Settings
 * are saved when the panel is disabled, and LanSelectUI also calls UpdateUI by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionUI : MonoBehaviour {
    public DCTab musicTab;
    public DCTab soundTab;
    public DCTab tipTab;
    public Text languageNameText;

    public float trackCullDist;
    public float bgCullDist;

    string[] tipIds = { "tapScreen", "turnAccel", "autoPush", "wallIndicator", "boost", "bonusGame", "vsGame", "champ4heat", "champStartOrder", "champRetry", "champEliminated", "champPoint" };

    void OnEnable()
    {
        if (!StartFlag.isStart || SettingData.Instance == null) return;
        // When every tip flag is already above zero, the tip setting is switched off before
        // drawing.
        if (IsTipComplete() == true)
        {
            SettingData.Instance.tipEnable = 0;
        }
        UpdateUI();
    }

    void OnDisable()
    {
        if (!StartFlag.isStart || SettingData.Instance == null) return;
        SettingData.Instance.SaveSetting();
    }

    void UpdateUI()
    {
        musicTab.TabSelect((SettingData.Instance.musicVolume > 0) ? 1 : 0);
        soundTab.TabSelect((SettingData.Instance.effectVolume > 0) ? 1 : 0);
        tipTab.TabSelect((SettingData.Instance.tipEnable > 0) ? 1 : 0);

        languageNameText.text = Localization.Get(SettingData.Instance.language);
    }

    public void ButtonAct_Music()
    {
        SettingData.Instance.musicVolume = (SettingData.Instance.musicVolume > 0) ? 0 : 1;
        // The stored value is 1 when on, but MusicManager receives 0.5.
        MusicManager.setVolume((SettingData.Instance.musicVolume > 0) ? 0.5f : 0, 0);
        UpdateUI();
    }

    public void ButtonAct_Sound()
    {
        SettingData.Instance.effectVolume = (SettingData.Instance.effectVolume > 0) ? 0 : 1;
        UpdateUI();
    }

    public void ButtonAct_Language()
    {
        // "english" becomes "korean"; every other value, including "korean", becomes "english".
        switch (SettingData.Instance.language)
        {
            case "english":
                SettingData.Instance.language = "korean";
                break;

            default:
                SettingData.Instance.language = "english";
                break;
        }
        Localization.language = SettingData.Instance.language;
        UpdateUI();
    }

    public void ButtonAct_Tip()
    {
        SettingData.Instance.tipEnable = (SettingData.Instance.tipEnable > 0) ? 0 : 1;

        UserData userData = DataClass.Instance.userData;
        if (SettingData.Instance.tipEnable > 0)
        {            
            for (int i = 0; i < tipIds.Length; i++)
            {
                // Setting -1 marks each tip as not complete under IsTipComplete's test; turning
                // tips off sets every flag to 1, which counts as complete.
                userData.SetFlag(tipIds[i], -1);
            }            
        }
        else
        {
            for (int i = 0; i < tipIds.Length; i++)
            {
                userData.SetFlag(tipIds[i], 1);
            }
        }
        DataClass.Instance.SaveUserData();
        UpdateUI();
    }

    bool IsTipComplete()
    {
        UserData userData = DataClass.Instance.userData;
        int notCompleteCount = 0;
        for (int i = 0; i < tipIds.Length; i++)
        {
            // Flags at zero or below count as not complete.
            notCompleteCount += (userData.GetFlag(tipIds[i]) > 0) ? 0 : 1;
        }

        return (notCompleteCount == 0);
    }
}
