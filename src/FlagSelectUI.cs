/*
 * Drives the flag picker. On enable it scrolls to the saved flag's row and initialises every slot
 * with its own index. Slots report taps back through SelectFlag, which stores the new code and
 * refreshes the two affected highlights. Settings are saved on disable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FlagSelectUI : MonoBehaviour
{
    public FlagSelectSlot[] flagSelect;
    public Transform scrollAnchor;

    int oldSelectNum;

    void OnEnable()
    {
        if (DataClass.Instance == null || !StartFlag.isStart)
            return;

        // Enum.Parse throws if the saved code is not a FlagCodeEnum name.
        oldSelectNum = (int)((FlagCodeEnum)Enum.Parse(typeof(FlagCodeEnum), SettingData.Instance.nationFlagCode));

        // Rows hold four flags spaced 104 apart, so index 22 gives 5 * 104 = 520; the first rows
        // are clamped up to 416.
        float y = Mathf.Clamp((oldSelectNum / 4) * 104, 416 ,2056);

        scrollAnchor.localPosition = new Vector3(0, y, 0);


        UpdateUI();
    }

    void OnDisable()
    {

        SettingData.Instance.SaveSetting();
    }

    void UpdateUI()
    {
    	for ( int i = 0 ; i < flagSelect.Length ; i++ )
        {
            // Slot i is given enum value i, so the array order must match FlagCodeEnum.
            flagSelect[i].Init(gameObject , i);
        }

    }

    void SelectFlag (int selectNum)
	{
		if (selectNum != oldSelectNum) {
            SettingData.Instance.nationFlagCode = ((FlagCodeEnum)selectNum).ToString();


            if (GameServiceManager.Instance != null)
            {
                GameServiceManager.Instance.playerInfo.flagCode =  SettingData.Instance.nationFlagCode;
            }

            flagSelect[oldSelectNum].UpdateUI();
            flagSelect[selectNum].UpdateUI();

			oldSelectNum = selectNum;
            SettingData.Instance.OnSettingChange.doAction("flagCode");
		}
	}
	
}
