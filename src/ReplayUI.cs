/*
 * Drives the replay playback controls. Start loads the chosen record to find its length. Each
 * frame then shows the playback position against that total. The seek buttons move
 * PathMoveControl's recordCount, play and pause switch the game pause, and save marks the chosen
 * record persistent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayUI : MonoBehaviour
{
    public DCTabSelect playSelectButton;
    public Text   timeText;

    private float   totalTime;
    private int     maxCount;
    
    public GameObject saveBtnObj;
    
    bool    isRecord;
    
    private void Start()
    {
        // The frame count minus one is the span from the first frame to the last. At 0.02 s each,
        // 501 frames give 10 s.
        maxCount = DataClass.Instance.LoadPlayData(GameData.selectedRecordOrder, 4).Count - 1;
        totalTime = maxCount * 0.02f;
        SetTime();
        playSelectButton.TabSelect(0);

        isRecord = PathMoveControl.Instance.isRecord;
        
        UpdateUI();
    }

    public void UpdateUI()
    {
        // The save button shows only while the chosen record is not persistent. ReplaySlotUI also
        // calls this after saving.
        saveBtnObj.SetActive(!DataClass.Instance.replayMetaData[GameData.selectedRecordOrder].isPersist);
    }

    private void Update()
    {
        SetTime();
    }
    
    private void SetTime()
    {
        // recordCount is the playback position in seconds, clamped to the total.
        timeText.text = string.Format ("{0:0.00}<size=48> / {1:0.00}sec</size>", 
                                       Mathf.Clamp(PathMoveControl.Instance.recordCount, 0, totalTime),
                                               totalTime);
    }

    public void ButtonAct_rewind()
    {
        // Moves the playback by 500 recorded frames (10 s), clamped to the recorded range.
        float count = 500 * 0.02f;
        PathMoveControl.Instance.recordCount = Mathf.Clamp(PathMoveControl.Instance.recordCount - count, 0f, totalTime);
    }

    public void ButtonAct_fast()
    {
        float count = 500 * 0.02f;
        PathMoveControl.Instance.recordCount = Mathf.Clamp(PathMoveControl.Instance.recordCount + count, 0f, totalTime);
    }
    
    public void ButtonAct_play()
    {
        // Tab 0 shows the playing state and tab 1 the paused state.
        playSelectButton.TabSelect(0);
        GameControl.ResumeGame();
    }

    public void ButtonAct_pause()
    {
        playSelectButton.TabSelect(1);
        GameControl.PauseGame();
    }

    public void ButtonAct_vr()
    {
    }

    public void ButtonAct_load()
    {
    }

    public void ButtonAct_save()
    {
        // The same steps as the slot's save button, applied to the record being played.
        DataClass.Instance.replayMetaData[GameData.selectedRecordOrder].isPersist = true;
        DataClass.Instance.SaveMetaData();
        saveBtnObj.SetActive(false);
        ToasterMessage.Instance.SetSimpleMessage(Localization.Get("saveReplay"), "pop");
    }
}
