/*
 * Lists saved replays as a grid of slots, one per metadata entry, and each child's index matches
 * its list index. In normal mode, tapping a slot sets the chosen record and fires REPLAY. In
 * check-list mode, slots toggle a selection and a counter tracks how many are checked. A confirmed
 * remove deletes the checked files and entries, saves the metadata, leaves check-list mode and
 * rebuilds the grid.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplaySelectUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; slots use it to reach the panel.
    /// </summary>
    public static ReplaySelectUI Instance;
	public Transform gridAnchor;
	public DCTab 	displayTab;
	public GameObject replaySlotPrefab;
	public bool isCheckListMode = false;
    public GameObject checkListBtnAnchor;
    public GameObject removeBtnAnchor;
    public DCTab     checkBtnModeTab;

    /// <summary>
    /// Count of checked slots, raised and lowered by SelectCheckSlot. The remove button is usable
    /// only when it is above zero.
    /// </summary>
    private int selectedSlotNum = 0;

    private void Awake()
    {
        Instance = this;
		isCheckListMode = false;
    }
    
    private void OnEnable()
    {
		isCheckListMode = false;
		// The grid is cleared whenever the panel opens, so slots are rebuilt from the current
		// metadata.
		gridAnchor.Clear();
        UpdateSideBtn();
        UpdateUI();
    }
    
    private void UpdateSideBtn()
    {
		// The check-list button shows only when at least one replay exists.
		checkListBtnAnchor.SetActive(DataClass.Instance.replayMetaData.Count > 0);
        if(isCheckListMode == true)
        {
            checkBtnModeTab.TabSelect(1);
            removeBtnAnchor.SetActive(true);
            removeBtnAnchor.GetComponent<Button>().interactable = selectedSlotNum > 0;
        }
        else
        {
            checkBtnModeTab.TabSelect(0);
            removeBtnAnchor.SetActive(false);
        }
    }

	void UpdateUI()
	{
        if(DataClass.Instance.replayMetaData.Count == 0)
        {
            displayTab.TabSelect(0);
            return;
        }
        else
        {
            displayTab.TabSelect(1);
        }

        int slotCount = Mathf.Max(DataClass.Instance.replayMetaData.Count, gridAnchor.childCount);
        
        if(DataClass.Instance.replayMetaData.Count < gridAnchor.childCount)
        {
            // Extra children past the end of the list are destroyed from the back. Destroy takes
            // effect later, so childCount does not change during this call, and the loop below
            // skips those children through its index test.
            int cnt = gridAnchor.childCount - DataClass.Instance.replayMetaData.Count;
            for(int i = gridAnchor.childCount - 1; i > gridAnchor.childCount - 1 - cnt; i--)
            {
                Destroy(gridAnchor.GetChild(i).gameObject);
            }
        }

        for(int i = 0; i < slotCount; i++)
        {
            // Missing children are created and set up. Children already in range are set up again
            // with the entry at their index.
            if(gridAnchor.childCount <= i)
            {
                var obj = Instantiate(replaySlotPrefab);
                obj.transform.SetParent(gridAnchor);
                obj.transform.localScale = Vector3.one;
                obj.GetComponent<ReplaySlotUI>().Init(i, DataClass.Instance.replayMetaData[i]);
            }
            
            if(i < DataClass.Instance.replayMetaData.Count)
            {
                gridAnchor.GetChild(i).GetComponent<ReplaySlotUI>().Init(i, DataClass.Instance.replayMetaData[i]);
            }
        }
	}

    public void ButtonAct_CheckList()
    {
        isCheckListMode = !isCheckListMode;
        // Switching mode clears the checked count. UpdateUI re-inits every slot, which also clears
        // each slot's isSelect.
        selectedSlotNum = 0;
        UpdateSideBtn();
        UpdateUI();
    }

    bool IsNoSaveDataExist()
    {
        if(DataClass.Instance.replayMetaData == null) return false;
        for(int i = 0; i < DataClass.Instance.replayMetaData.Count; i++)
        {
            if(DataClass.Instance.replayMetaData[i].isPersist == true) return true;
        }
        return false;
    }

	public void SelectSlot(ReplaySlotUI slot)
	{
		GameData.selectedRecordOrder = slot.order;
		GameControl.Instance.fsm.SendEvent("REPLAY");
	}

    public void SelectCheckSlot(ReplaySlotUI slot)
    {
        if(slot.isSelect == true)
        {
            selectedSlotNum ++;
        }
        else
        {
            selectedSlotNum --;
        }
        UpdateSideBtn();
    }

	public void ButtonAct_RemoveSlot()
	{
        // Nothing happens outside check-list mode or when no slot is checked.
        if(isCheckListMode == false || selectedSlotNum == 0) return;

		Dialogue dia = PrefabProvider.Instance.InstancePrefab("dlg").GetComponent<Dialogue>();
		dia.Init(string.Empty, null, Localization.Get("removeReplay"), Localization.Get("yes").ToUpper(), Localization.Get("no").ToUpper(), ActionRemoveSlot, false);

		UpdateSideBtn ();
	}

	void ActionRemoveSlot(int select)
	{
		// A select value of 1 returns with nothing removed.
		if(select == 1) return;
		
		// Files are deleted in a first pass, while the metadata still holds their references. Both
		// passes walk backward, so RemoveAt does not shift the indices still to be visited.
		for(int i = gridAnchor.childCount-1; 0 <= i; i--)
		{
            if(gridAnchor.GetChild(i).GetComponent<ReplaySlotUI>().isSelect == false) continue;
            
			var fileName = DataClass.Instance.replayMetaData[i].replayDataRef;
			DCFileManager.DeleteFileData(fileName);
		}
		
		for(int i = gridAnchor.childCount-1; 0 <= i; i--)
		{
			if(gridAnchor.GetChild(i).GetComponent<ReplaySlotUI>().isSelect == false) continue;
			
			DataClass.Instance.replayMetaData.RemoveAt(i);
			// Keeps the chosen record pointing at the same entry: with order 3, removing entry 1
			// makes it 2.
			if(i < GameData.selectedRecordOrder) GameData.selectedRecordOrder--;
		}

		DataClass.Instance.SaveMetaData();

		isCheckListMode = false;
		selectedSlotNum = 0;
        UpdateSideBtn();
		UpdateUI();
	}
}
