/*
 * Cycles the in-run camera through three views and shows the chosen number. The choice is kept in
 * SettingData.camFavoritNum and saved when the panel is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CamChangeUI : MonoBehaviour
{
    public Text camNumText;

    void OnEnable()
    {
        if (DataClass.Instance == null || StartFlag.isStart == false) return;
        UpdateUI(SettingData.Instance.camFavoritNum + 1);
    }

    void OnDisable()
    {
        SettingData.Instance.SaveSetting();
    }

    public void ButtonAct_CamChange()
    {
        if (SubGameControl.Instance.runState != SubGameControl.RunState.Run) return;

        // CamNum 0, 1 and 2 map to views 3, 4 and 5; any higher CamNum wraps to 3. The stored
        // favourite is therefore 0 to 2.
        int camNum = (CamControl.Instance.CamNum + 3 > 5) ? 3 : CamControl.Instance.CamNum + 3;
        CamControl.Instance.AnimTo(camNum, 0.5f);
        SettingData.Instance.camFavoritNum = camNum - 3;
        UpdateUI(CamControl.Instance.CamNum);
    }

    void UpdateUI(int num)
    {
        camNumText.text = num.ToString();
    }
}
