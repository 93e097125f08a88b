/*
 * Shows one replay entry: its game mode icon, name, length and save time, saved state and check
 * mark. Init binds the slot to its list index and metadata, then redraws it. The panel's
 * check-list mode decides whether a tap toggles the check mark or starts playback. The save button
 * marks the entry persistent and writes the metadata.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplaySlotUI : MonoBehaviour
{
    public Image    	gameModeImage;
    public Image        slotIconBgImage;
	public Image		typeMarkIamge;
    public Color      vsMarkColor;
    public Color  championCupMarkColor;
    public Image        slotBgImage;
    public Text     	replayNameText;
    public Text     replayMetaDataText;
    public GameObject   vsModeObj;
    public Text         vsText;


    /// <summary>
    /// Index into DataClass.Instance.replayMetaData. The saved state is read from that list at this
    /// index, so it must match the bound metadata.
    /// </summary>
    public int      order;
    public GameObject   selectSlot;
    public GameObject  selectCheckObj;
    public GameObject   saveBtnObj;
    [HideInInspector]
    public bool     isSelect;
    public GameObject    playingSlotObject;
    [HideInInspector]
    public ReplayMetaData replayMetaData;

	public void Init(int order, ReplayMetaData metaData)
	{
		this.order = order;
        replayMetaData = metaData;
        isSelect = false;
		UpdateUI();
	}

	/// <summary>
	/// Redraws when the localization changes, since the name text is built from localized words.
	/// </summary>
	void OnLocalize()
	{
		UpdateUI();
	}
	
	void UpdateUI()
	{
        // Nothing is drawn before Init binds metadata.
        if(replayMetaData == null) return;

        // Marks the entry that is currently chosen for playback.
        playingSlotObject.SetActive(order == GameData.selectedRecordOrder);
        saveBtnObj.SetActive(!DataClass.Instance.replayMetaData[order].isPersist);
        slotIconBgImage.sprite = SpriteProvider.Instance.GetSprite(DataClass.Instance.replayMetaData[order].isPersist ? "btn-10" : "btn-11");
        
		switch (replayMetaData.gameMode) {
		case DCGameMode.Bobsleigh:
			gameModeImage.sprite 	= SpriteProvider.Instance.GetSprite("icon-bobsleigh");
			break;
		case DCGameMode.Luge:
			gameModeImage.sprite 	= SpriteProvider.Instance.GetSprite("icon-luge");
			break;
		case DCGameMode.Skeleton:
			gameModeImage.sprite 	= SpriteProvider.Instance.GetSprite("icon-skeleton");
			break;
		}

		gameModeImage.SetNativeSize ();
		// The length is shown with one decimal, so 42.37 gives "42.4 sec".
		replayMetaDataText.text		= string.Format("{0:0.0} sec ({1})", replayMetaData.length, replayMetaData.saveDateTime.ToString("MM/dd/yy H:mm"));

        vsModeObj.SetActive(replayMetaData.gameType > 0);

		// gameType 1 to 4 shows the vs mark with its number. 0 shows a season-stage name and hides
		// the vs block. Any other value shows the CHAMP mark.
		if(replayMetaData.gameType > 0 && replayMetaData.gameType < 5)
		{
            typeMarkIamge.color = vsMarkColor;
            replayNameText.text = string.Format("{0} {1} {2}", Localization.Get(replayMetaData.gameMode.ToString().ToLower()), Localization.Get("track"), replayMetaData.seasonNum+1);
            replayNameText.transform.localPosition = new Vector3(0, 20f, 0);
            vsText.text = string.Format("vs {0}", replayMetaData.gameType);
        }
		else if(replayMetaData.gameType == 0)
		{
            // Season and stage are stored from 0, so season 0, stage 2 reads "1-3".
            replayNameText.text = string.Format("{0} {1} {2}-{3}", Localization.Get(replayMetaData.gameMode.ToString().ToLower()), Localization.Get("track"), replayMetaData.seasonNum+1, replayMetaData.stageNum+1);
            replayNameText.transform.localPosition = new Vector3(-60, 20f, 0);
        }
        else
        {
            typeMarkIamge.color = championCupMarkColor;
            replayNameText.text = string.Format("{0} {1} {2}", Localization.Get(replayMetaData.gameMode.ToString().ToLower()), Localization.Get("track"), replayMetaData.seasonNum+1);
            replayNameText.transform.localPosition = new Vector3(0, 20f, 0);
            vsText.text = string.Format("CHAMP");
        }

        // The entry being played cannot be checked, so it is drawn as a plain slot.
        if(ReplaySelectUI.Instance.isCheckListMode == true && order != GameData.selectedRecordOrder)
        {
            slotBgImage.sprite = SpriteProvider.Instance.GetSprite(isSelect ? "btn-23" : "btn-22");
            selectSlot.SetActive(true);
            selectCheckObj.SetActive(isSelect);
        }
        else
        {
            slotBgImage.sprite = SpriteProvider.Instance.GetSprite("btn-22");
            selectSlot.SetActive(false);
        }
	}

    public void ButtonAct_Save()
    {
        // Updates the saved icon directly instead of redrawing, and refreshes the replay screen's
        // save button if that screen is open.
        DataClass.Instance.replayMetaData[order].isPersist = true;
        saveBtnObj.SetActive(false);
        slotIconBgImage.sprite = SpriteProvider.Instance.GetSprite("btn-10");
        DataClass.Instance.SaveMetaData();

        var replayUI = FindObjectOfType<ReplayUI>();
        ToasterMessage.Instance.SetSimpleMessage(Localization.Get("saveReplay"), "pop");
        if (replayUI != null) replayUI.UpdateUI();
    }

    public void ButtonAct_Select()
    {
        if(ReplaySelectUI.Instance.isCheckListMode == true && order != GameData.selectedRecordOrder)
        {
            // The flag is toggled before the panel is told, because SelectCheckSlot counts by the
            // new value.
            isSelect = !isSelect;
            UpdateUI();
            ReplaySelectUI.Instance.SelectCheckSlot(this);
        }
        else if(ReplaySelectUI.Instance.isCheckListMode == false)
        {
            ReplaySelectUI.Instance.SelectSlot(this);
        }
    }
}
