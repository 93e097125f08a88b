/*
 * One entry in the flag picker. Its index is cast to FlagCodeEnum, and that name picks the sprite
 * and label and is compared with the saved flag code to show the highlight. A tap forwards the
 * index to the activator as a SelectFlag message.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class FlagSelectSlot : MonoBehaviour {

    private GameObject activator;


    public GameObject selectBg;

    public Image flagImage;

    public Text flagText;
    private int flagNum;

    public void Init (GameObject _activator , int num)
    {
        activator = _activator;

        flagNum = num;
        var codeString = ((FlagCodeEnum)flagNum).ToString();

        selectBg.SetActive(codeString == SettingData.Instance.nationFlagCode);

        // Index 0 shows "-" instead of its code.
        if (flagNum == 0) {
            flagText.text = "-";
        } else {
            flagText.text = codeString.ToUpper();
        }

        flagImage.sprite = Resources.Load<Sprite> ( string.Format("flag/tex-flag-{0}" , codeString ));
    }

    public void UpdateUI()
    {
        var codeString = ((FlagCodeEnum)flagNum).ToString();
        selectBg.SetActive(codeString == SettingData.Instance.nationFlagCode);
    }


    public void ButtonAct_select ()
    {
        // With DontRequireReceiver, nothing happens and no error is raised if the activator has no
        // SelectFlag method.
        activator.SendMessage ("SelectFlag", flagNum, SendMessageOptions.DontRequireReceiver);
    }

}
