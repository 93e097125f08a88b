/*
 * Holds two slot views. StageSelectSlotUI is one fixed stage button in the season picker. Its Init
 * hides it past the season's maxStage, marks it locked when no saved StageData exists for it, and
 * picks its medal and tint. StageSelectUI lays out every season header and stage of the selected
 * mode along one horizontal strip. MakeSlotTypeList and MakeSlotPosList build the type and
 * position of each serial slot, and InitUI creates only the slots near the last played stage and
 * scrolls there. UpdateUI, reached through OnPosChange, destroys slots that leave the visible band
 * and creates those that enter it.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageSelectSlotUI : MonoBehaviour
{
    GameObject activator;
    public UnityEngine.UI.Image bgImage;
    public Sprite playableSprite;
    public Sprite lockedSprite;
    public UnityEngine.UI.Image medalImage;
    public UnityEngine.UI.Text stageNumText;
    
    [HideInNormalInspector]
    public int stageNum;
    [HideInNormalInspector]
    public bool isPlayable;
    bool isUseable = false;
    int medalNum = 0;

    public void Init(GameObject activator, DCGameMode gameMode, int seasonNum, int stageNum)
    {
        this.activator = activator;
        
        SeasonStatic seasonStatic = SeasonStatic.GetSeasonStatic(gameMode)[seasonNum];
        List<StageData> stageList = DataClass.Instance.userData.GetPlayData(gameMode).seasonData[seasonNum].stageData;
        this.stageNum = stageNum;
        if (stageNum >= seasonStatic.maxStage)
        {
            isUseable = false;
            gameObject.SetActive(false);
            return;
        }
        
        isUseable = true;
        gameObject.SetActive(true);

        // Only stages with a saved StageData entry are playable, so stageList.Count is the number
        // of reached stages in this season.
        if (stageNum >= stageList.Count)
        {
            isPlayable = false;
        }
        else
        {
            isPlayable = true;
            medalNum = stageList[stageNum].medalColor;
        }

        UpdateUI();
    }

    public void ActiveSlot()
    {
        gameObject.SetActive(isUseable);
    }
    
    /// <summary>
    /// Named as the iTween oncomplete callback in SeasonSelectUI, so a slot hides when its outro
    /// move ends.
    /// </summary>
    public void DeactiveSlot()
    {
        gameObject.SetActive(false);
    }

    void UpdateUI()
    {
        stageNumText.text = (stageNum + 1).ToString();
        if (isPlayable)
        {
            bgImage.sprite = playableSprite;
            if (!StageData.IsBonusStage(stageNum))
            {
                medalImage.gameObject.SetActive(medalNum > 0);
                // Sprite names use two digits; for example, medal 2 loads "icon-medal-02", while
                // medal 0 hides the image.
                medalImage.sprite = SpriteProvider.Instance.GetSprite("icon-medal-" + medalNum.ToString("00"));
            }
            else
            {
                medalImage.gameObject.SetActive(false);
            }
        }
        else
        {
            bgImage.sprite = lockedSprite;
            medalImage.gameObject.SetActive(false);
        }
        bgImage.color = StageData.IsBonusStage(stageNum) ? Color.yellow : Color.white;
    }

    public void ButtonAct_Select()
    {
        if (isPlayable && activator != null)
            activator.SendMessage("SelectStageSlot", this);
    }
}

public class StageSelectUI : MonoBehaviour
{
    public GameObject seasonSlotPrafab;
    public GameObject stageSlotPrefab;
    public RectTransform contentsAnchor;
    public int screenMargin;
    public Transform bgPosTrans;
    public Vector3 nextSeasonSlotDist;
    public Vector3 seasonSlotNextDist;
    public Vector3 stageStepDist1;
    public Vector3 stageStepDist2;
    public Vector3 stageStepDist3;
    public UnityEngine.UI.Image modeImage;
    public Sprite[] modeSprite;

    public float bgSpeedFactor;

    int centerSlotSerial;
    int screenWidth;

    DCGameMode gameMode;
    PlayData playData;
    List<SeasonStatic> seasonStatic;

    List<int> slotTypeList;
    List<Vector3> slotPosList;

    void Awake()
    {
        // Canvas width, read once and used for both the visible band and the scroll clamp.
        screenWidth = (int)(GameObject.FindGameObjectWithTag("UICanvas").transform as RectTransform).sizeDelta.x;
    }

    void OnEnable()
    {
        if (!StartFlag.isStart || DataClass.Instance == null)
            return;

        bool refresh = false;
        if (gameMode != GameData.selectedGameMode)
        {
            refresh = true;
            gameMode = GameData.selectedGameMode;
        }
        
        playData = DataClass.Instance.userData.GetPlayData(gameMode);
        seasonStatic = SeasonStatic.GetSeasonStatic(gameMode);
        // Because the list was just replaced with an empty one, the Count check holds and both
        // lists are rebuilt on every enable.
        slotTypeList = new List<int>();

        if (refresh || slotTypeList == null || slotTypeList.Count == 0)
        {
            MakeSlotTypeList();
            MakeSlotPosList();
            // Content width reaches 120 past the last slot's x, which bounds the scroll clamp in
            // InitUI.
            contentsAnchor.sizeDelta = new Vector2(slotPosList[slotPosList.Count - 1].x + 120, contentsAnchor.sizeDelta.y);
        }
        
        InitUI();

        switch (GameData.selectedGameMode)
        {
            case DCGameMode.Bobsleigh:
                modeImage.sprite = modeSprite[0];
                break;
            case DCGameMode.Luge:
                modeImage.sprite = modeSprite[1];
                break;
            case DCGameMode.Skeleton:
                modeImage.sprite = modeSprite[2];
                break;
        }

        GameData.newGameUnlocked = false;
    }

    /// <summary>
    /// Gives one entry per slot serial: 0 for a season header and 1 for a stage, with each season
    /// taking maxStage + 1 serials. Example: seasons with maxStage 3 and 2 give 0,1,1,1,0,1,1.
    /// </summary>
    void MakeSlotTypeList()
    {
        int maxSerial = 0;
        for (int i = 0; i < seasonStatic.Count; ++i)
            maxSerial += seasonStatic[i].maxStage + 1;

        slotTypeList = new List<int>();
        int nextSeasonSlot = 0;
        int seasonSerial = 0;
        for (int i = 0; i < maxSerial; ++i)
        {
            if (i == nextSeasonSlot)
            {
                slotTypeList.Add(0);
                nextSeasonSlot += seasonStatic[seasonSerial++].maxStage + 1;
            }
            else
                slotTypeList.Add(1);
        }
    }

    /// <summary>
    /// Walks the same serials, starting from nextSeasonSlotDist. A header adds seasonSlotNextDist.
    /// A stage just before the next header moves right by nextSeasonSlotDist.x, with y and z reset
    /// to 0. Other stages add a step chosen by their index in the season, in a cycle of eight: 0-1
    /// step1, 2-3 step2, 4-5 step3, 6-7 step2.
    /// </summary>
    void MakeSlotPosList()
    {
        int maxSerial = 0;
        for (int i = 0; i < seasonStatic.Count; ++i)
            maxSerial += seasonStatic[i].maxStage + 1;

        slotPosList = new List<Vector3>();
        int nextSeasonSlot = 0;
        int seasonSerial = 0;
        int seasonStart = 0;
        Vector3 nextInstaceDist = nextSeasonSlotDist;

        for (int i = 0; i < maxSerial; ++i)
        {
            slotPosList.Add(nextInstaceDist);
            if (i == nextSeasonSlot)
            {
                nextInstaceDist += seasonSlotNextDist;
                seasonStart = nextSeasonSlot;
                nextSeasonSlot += seasonStatic[seasonSerial++].maxStage + 1;
                continue;
            }
            else if (slotTypeList[Mathf.Min(i + 1, slotTypeList.Count - 1)] == 0)
            {
                nextInstaceDist = new Vector3(nextInstaceDist.x + nextSeasonSlotDist.x, 0, 0);
                continue;
            }

            int serialInSeason = i - seasonStart - 1;
            switch ((serialInSeason % 8) / 2)
            {
                case 0:
                    nextInstaceDist += stageStepDist1;
                    break;
                case 1:
                    nextInstaceDist += stageStepDist2;
                    break;
                case 2:
                    nextInstaceDist += stageStepDist3;
                    break;
                case 3:
                    nextInstaceDist += stageStepDist2;
                    break;
            }
        }
    }

    /// <summary>
    /// Serial of a stage: the stages of all earlier seasons, plus one header per season up to and
    /// including this one, plus stageNum. Example: with two seasons of maxStage 10, season 1 stage
    /// 2 gives 10 + 2 + 2 = 14 (header at 11, stage 0 at 12).
    /// </summary>
    int GetSlotSerialNum(int seasonNum, int stageNum)
    {
        int totalStageNum = 0;
        for (int i = 0; i < Mathf.Min(seasonNum, playData.seasonData.Count - 1); i++)
            totalStageNum += seasonStatic[i].maxStage;
        return totalStageNum + stageNum + (seasonNum + 1);
    }

    /// <summary>
    /// Inverse of GetSlotSerialNum: finds the season whose block holds serialNum and the offset
    /// past its header. With the same seasons, serial 14 gives season 1, stage 2; a header such as
    /// 11 gives stage -1; a serial past the end gives season 0, stage 0.
    /// </summary>
    int GetSeasonStageNumFromSerial(int serialNum, out int stageNum)
    {
        int totalStageNum = 0;
        for (int i = 0; i < seasonStatic.Count; ++i)
        {
            totalStageNum += seasonStatic[i].maxStage + 1;
            if (serialNum < totalStageNum)
            {
                stageNum = serialNum - (totalStageNum - (seasonStatic[i].maxStage + 1)) - 1;
                return i;
            }
        }
        stageNum = 0;
        return 0;
    }

    Vector2 oldPos;
    /// <summary>
    /// Refreshes the visible slots only when pos has moved more than 0.002 since the last refresh.
    /// </summary>
    public void OnPosChange(Vector2 pos)
    {
        if (Vector2.Distance(pos, oldPos) > 0.002f)
        {
            UpdateUI();
            oldPos = pos;
        }
    }

    void InstanceSlot(int serial)
    {
        GameObject slotObj = Instantiate(slotTypeList[serial] == 0 ? seasonSlotPrafab : stageSlotPrefab,
                                contentsAnchor,
                                false);
        slotObj.transform.localPosition = slotPosList[serial];
        slotObj.transform.localScale = Vector3.one;
        
        int stageNum;
        int seasonNum = GetSeasonStageNumFromSerial(serial, out stageNum);
        // GetComponent<StageSlotUI> also finds a StageSlotSeasonUI, which derives from it, so
        // header slots reach their own Init override.
        slotObj.GetComponent<StageSlotUI>().Init(seasonNum, stageNum, serial, gameObject);
    }

    void InitUI()
    {
        contentsAnchor.Clear();
        int centerSerialNum = GetSlotSerialNum(playData.lastPlaySeasonNum, playData.lastPlayStageNum);
        // Creates up to 30 slots, serials center - 15 to center + 14, skipping those outside the
        // list.
        for (int i = centerSerialNum - 15; i < centerSerialNum + 15; ++i)
        {
            if (i < 0 || i >= slotTypeList.Count)
                continue;
            InstanceSlot(i);
        }

        centerSlotSerial = centerSerialNum;
        // Scrolls so the last played slot's x sits at the content anchor, clamped between -width +
        // screenWidth / 2 and -screenWidth / 2. For example, width 3000 and screen 1000 give a
        // range of -2500 to -500.
        contentsAnchor.anchoredPosition = new Vector2(Mathf.Clamp(
                                              -slotPosList[centerSerialNum].x,
                                              -contentsAnchor.sizeDelta.x + screenWidth / 2,
                                              -screenWidth / 2),
                                          contentsAnchor.anchoredPosition.y);

        oldPos = contentsAnchor.position;
    }

    void UpdateUI()
    {
        // Visible band in content-local x, widened by screenMargin; for example, screen 1000,
        // anchored x -2000 and margin 100 give 1400 to 2600.
        float minX = -screenWidth / 2 - contentsAnchor.anchoredPosition.x - screenMargin;
        float maxX = screenWidth / 2 - contentsAnchor.anchoredPosition.x + screenMargin;

        int reachLeft = 99999;
        int reachRight = -1;

        // 화면외 것들 정리
        for (int i = contentsAnchor.childCount - 1; i >= 0; --i)
        {
            Transform child = contentsAnchor.GetChild(i);
            // Children are visited from the end and destroyed immediately, so removing one does
            // not shift the indexes still to visit. The survivors' lowest and highest serials mark
            // where filling resumes.
            if (child.localPosition.x < minX || child.localPosition.x > maxX)
            {
                DestroyImmediate(child.gameObject);
                continue;
            }
            int serial = child.GetComponent<StageSlotUI>().serialNum;
            if (serial < reachLeft)
                reachLeft = serial;
            if (serial > reachRight)
                reachRight = serial;
        }

        // If nothing survived, the left scan checks only serial 0 and the right scan starts at 1.
        int nextLeft = reachRight == -1 ? 0 : reachLeft - 1;
        int nextRight = reachRight == -1 ? 1 : reachRight + 1;
        
        // 슬롯 채우기
        while (nextLeft >= 0)
        {
            if (slotPosList[nextLeft].x < minX)
                break;
            if (slotPosList[nextLeft].x > maxX)
            {
                --nextLeft;
                continue;
            }
            InstanceSlot(nextLeft--);
        }
        while (nextRight < slotPosList.Count)
        {
            if (slotPosList[nextRight].x > maxX)
                break;
            if (slotPosList[nextRight].x < minX)
            {
                ++nextRight;
                continue;
            }
            InstanceSlot(nextRight++);
        }
    }

    void SelectSlot(StageSlotUI slot)
    {
        // Reached through SendMessage from a StageSlotUI button, since InstanceSlot makes this
        // object every slot's activator; locked stages are ignored.
        if (!GameData.currentPlayData.isPlayableStage(slot.seasonNum, slot.stageNum))
            return;

        GameData.selectedSeasonNum = slot.seasonNum;
        GameData.selectedStageNum = slot.stageNum;
        GameControl.Instance.fsm.SendEvent("START");
    }
}
