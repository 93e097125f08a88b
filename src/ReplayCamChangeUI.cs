/*
 * Steps the replay camera through points 3 to 5 and keeps the choice in the settings, stored as 0
 * to 2. The settings are saved when the panel is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayCamChangeUI : MonoBehaviour
{
    public Text camNumText;
    
    private void OnEnable()
    {
        if(DataClass.Instance == null || StartFlag.isStart == false) return;
        UpdateUI(SettingData.Instance.camReplayFavoritNum + 1);
    }
    
    private void OnDisable()
    {
        SettingData.Instance.SaveSetting();
    }
    
    public void ButtonAct_CamChange()
    {
        // CamNum+3 is used while it is at most 5, otherwise 3. For example, CamNum 1 gives point 4
        // and stores 1.
        var num = CamControl.Instance.CamNum + 3 > 5 ? 3 : CamControl.Instance.CamNum + 3;

        CamControl.Instance.SetCamPoint(num);
		SettingData.Instance.camReplayFavoritNum = num - 3;
		// The orbit rotation is cleared, so the new point starts unrotated.
		FindObjectOfType<OrbitCam>().Reset();
        UpdateUI(CamControl.Instance.CamNum);
    }

    private void UpdateUI(int num)
    {
        camNumText.text = num.ToString();
    }
}
