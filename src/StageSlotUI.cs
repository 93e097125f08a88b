/*
 * Fills one slot of StageSelectUI's strip. StageSlotUI stores the season, stage and serial it was
 * given and picks an animator state: "lock" for unplayable stages, "unlock" for the stage GameData
 * marks as newly unlocked, and "normal" otherwise. It also shows the stage number and medal.
 * StageSlotSeasonUI overrides Init for season headers, showing the localized field name and
 * showcase sprite, and locks when the season index exceeds playableSeasonMaxNum. Pressing a slot
 * sends SelectSlot to its activator.
 */
using UnityEngine;

public class StageSlotSeasonUI : StageSlotUI
{
    public override void Init(int _seasonNum, int _stageNum, int _serialNum, GameObject _activator)
    {
        activator = _activator;
        seasonNum = _seasonNum;
        stageNum = _stageNum;
        serialNum = _serialNum;

        stageNumText.text = Localization.Get(SeasonStatic.GetSeasonStatic(GameData.selectedGameMode)[_seasonNum].fieldName);
        btnImage.sprite = SeasonStatic.GetSeasonStatic(GameData.selectedGameMode)[_seasonNum].showcaseSprite;

        if (_seasonNum > GameData.currentPlayData.playableSeasonMaxNum)
        {
            stateAnim.Play("lock", 0, 0f);
        }
        else if (GameData.newGameUnlocked && GameData.newUnlockedSeasonNum == _seasonNum && GameData.newUnlockedStageNum == 0)
        {
            stateAnim.Play("unlock", 0, 0f);
        }
        else
        {
            stateAnim.Play("normal", 0, 0f);
        }
    }
}

public class StageSlotUI : MonoBehaviour
{
    public GameObject activator;
    public UnityEngine.UI.Text stageNumText;
    public Animator stateAnim;
    public UnityEngine.UI.Image btnImage;
    public UnityEngine.UI.Image medalImage;
    public Sprite normalBtnSprite;
    public Sprite lockedBtnSprite;

    [HideInInspector]
    public int seasonNum;
    [HideInInspector]
    public int stageNum;
    [HideInInspector]
    public int serialNum;

    public virtual void Init(int _seasonNum, int _stageNum, int _serialNum, GameObject _activator)
    {
        activator = _activator;
        seasonNum = _seasonNum;
        stageNum = _stageNum;
        serialNum = _serialNum;

        if (GameData.currentPlayData.isPlayableStage(_seasonNum, _stageNum))
        {
            if (GameData.newGameUnlocked && GameData.newUnlockedSeasonNum == _seasonNum && GameData.newUnlockedStageNum == _stageNum)
            {
                // Playing at time 0 on layer 0 restarts the unlock clip even if it was already
                // running.
                stateAnim.Play("unlock", 0, 0f);
            }
            else
            {
                stateAnim.Play("normal");
            }

            stageNumText.text = (_stageNum + 1).ToString();
            StageData stageData = GameData.currentPlayData.GetStageData(_seasonNum, _stageNum);
            if (stageData.medalColor == 0)
            {
                medalImage.gameObject.SetActive(false);
            }
            else
            {
                medalImage.gameObject.SetActive(true);
                // Medal 3 loads "icon-medal-03", the same naming StageSelectSlotUI uses.
                medalImage.sprite = SpriteProvider.Instance.GetSprite(string.Format("icon-medal-{0:00}", stageData.medalColor));
            }
        }
        else
        {
            stateAnim.Play("lock");
        }
    }

    public virtual void ButtonAct_Select()
    {
        if (activator != null)
            activator.SendMessage("SelectSlot", this, SendMessageOptions.DontRequireReceiver);
    }

    public void SoundPop(string name)
    {
        DCUtility.soundPopAtOrigin(name, false);
    }
}
