/*
 * Language picker. Selecting a code stores it in SettingData and applies it to Localization. It
 * then dims every entry except the matching one and asks any OptionUI to refresh. Settings are
 * saved on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanSelectUI : MonoBehaviour
{
    public LanEntity[] lanEntity;

    void OnEnable()
    {
        UpdateUI();
    }

    void UpdateUI()
    {
        for (int i = 0; i < lanEntity.Length; i++)
        {
            // The selected entry keeps full alpha; all others drop to 0.3.
            lanEntity[i].bgImage.color = (lanEntity[i].id == SettingData.Instance.language) ? Color.white : new Color(1, 1, 1, 0.3f);
        }
        OptionUI option = FindObjectOfType<OptionUI>();
        if(option != null)
        {
            // OptionUI.UpdateUI rewrites that panel's language name label.
            option.gameObject.SendMessage("UpdateUI");
        }
    }

    public void ButtonAct_Select(string code)
    {
        SettingData.Instance.language = code;
        Localization.language = SettingData.Instance.language;
        UpdateUI();
    }

    void OnDisable()
    {
        if (SettingData.Instance == null) return;
        SettingData.Instance.SaveSetting();
    }

    [System.Serializable]
    public class LanEntity
    {
        public string id;
        public Image bgImage;
    }
}
