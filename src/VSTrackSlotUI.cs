/*
 * One selectable track tile in versus mode. Init shows the track's field name and draws the tile
 * locked (grayscale, darkened, lock mark) when its index is above the user's available track;
 * otherwise the tile is white when selected and gray when not. Clicking forwards the slot to the
 * activator by SendMessage unless the tile is locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSTrackSlotUI : MonoBehaviour {
    public GameObject activator;

    public Image trackImage;

    public Text trackNameText;

    public GameObject lockMark;

    [HideInInspector]
    public int trackNum;

    bool isLocked;

    public void Init(DCGameMode gameMode, int trackNum, bool isSelected = false)
    {
        this.trackNum = trackNum;

        UserData userData = DataClass.Instance.userData;

        this.trackNameText.text = SeasonStatic.GetSeasonStatic(gameMode)[trackNum].fieldName;

        // The comparison is strict: with available track 2, index 3 is locked and index 2 is open.
        if (trackNum > userData.GetAvailableTrackInVSMode())
        {
            trackImage.material = AppData.Instance.uiGrayscaleMat;

            if (lockMark != null)
                lockMark.SetActive(true);

            trackImage.color = new Color(0.2f, 0.2f, 0.2f);
            isLocked = true;
        }
        else
        {
            if (lockMark != null)
                lockMark.SetActive(false);

            if (isSelected)
            {
                trackImage.color = new Color(1, 1, 1);
                trackImage.material = null;
            }
            else
            {
                trackImage.color = new Color(0.75f, 0.75f, 0.75f);
                trackImage.material = AppData.Instance.uiGrayscaleMat;
            }

            isLocked = false;
        }
    }

    public void ButtonAct_Select()
    {
        if (isLocked)
            return;

        if (activator != null)
            activator.SendMessage("SelectSlot", this);
    }
}
