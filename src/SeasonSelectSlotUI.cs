/*
 * A season selection slot that shows one season's track, its stage progress and whether it is
 * unlocked. A click either reports the slot to the object that created it or offers to buy the
 * unlock. Init stores the owning GameObject, the mode and the season index, then draws the slot,
 * and OnEnable and OnLocalize redraw it from the static SeasonStatic table and the player's
 * SeasonData. A locked slot opens a cost dialog whose callback, UnlockSeason, spends the cost,
 * marks the season playable, redraws and saves.
 */
using UnityEngine;
using UnityEngine.UI;


public class SeasonSelectSlotUI : MonoBehaviour
{
    /// <summary>
    /// Set only by Init. While it is null, OnEnable skips the redraw because gameMode and seasonNum
    /// have not been assigned yet, and clicks on an unlocked slot are not forwarded.
    /// </summary>
    private GameObject activator;

    [HideInNormalInspector]
    public DCGameMode gameMode;
    [HideInNormalInspector]
    public int seasonNum;

    public Text trackNameText;
    public Image clearedProcessImage;
    public Text clearedProcessText;

    public Image seasonBgImage;
    public DCTab stateTab;

    private void OnEnable()
    {
        if (activator != null)
        {
            UpdateUI();
        }
    }

    public void Init(GameObject activator, DCGameMode gameMode, int seasonNum)
    {
        this.activator = activator;
        this.gameMode = gameMode;
        this.seasonNum = seasonNum;

        UpdateUI();
    }


    public void DeactiveSlot()
    {
        gameObject.SetActive(false);
    }


    void OnLocalize()
    {
        UpdateUI();
    }

    private void UpdateUI()
    {
        // Both lookups index by seasonNum, so it must be a valid index both in the static season
        // list and in the player's seasonData for this mode.
        SeasonStatic seasonStatic = SeasonStatic.GetSeasonStatic(gameMode)[seasonNum];
        SeasonData seasonData = DataClass.Instance.userData.GetPlayData(gameMode).seasonData[seasonNum];

        seasonBgImage.sprite = seasonStatic.showcaseSprite;

        // A playableStageMaxNum of 0 or more means unlocked, and UnlockSeason sets it to 0. A
        // negative value draws the locked state, which darkens the background and selects state
        // tab 1.
        if (seasonData.playableStageMaxNum >= 0)
        {
            seasonBgImage.color = Color.white;
            stateTab.TabSelect(0);

            trackNameText.text = Localization.Get(seasonStatic.fieldName);

            if (clearedProcessText != null)
            {
                // For example, 4 passed stages out of 10 shows "4/10", with the "/10" part in a
                // smaller font.
                clearedProcessText.text = string.Format("{0}<size=32>/{1}</size>", seasonData.GetAllPassedStage(), seasonStatic.maxStage);
            }
            if (clearedProcessImage != null)
            {
                // The float cast makes this a real division: 4 of 10 gives a fill of 0.4, where
                // integer division would give 0.
                clearedProcessImage.fillAmount = seasonData.GetAllPassedStage() / (float)seasonStatic.maxStage;
            }
        }
        else
        {
            seasonBgImage.color = new Color(0.1f, 0.1f, 0.1f, 1f);
            stateTab.TabSelect(1);
        }
    }


    public void ButtonAct_Selected()
    {
        SeasonStatic seasonStatic = SeasonStatic.GetSeasonStatic(gameMode)[seasonNum];
        SeasonData seasonData = DataClass.Instance.userData.GetPlayData(gameMode).seasonData[seasonNum];

        if (seasonData.playableStageMaxNum >= 0)
        {
            if (activator != null)
            {
                // Passes this slot to the activator's SelectSeasonSlot method through Unity's
                // SendMessage, which by default logs an error if no component on the activator has
                // that method.
                activator.SendMessage("SelectSeasonSlot", this);
            }
        }
        else
        {
            DialogueCost dlgCost = PrefabProvider.Instance.InstancePrefab("dlgCost", null, "UIAnchor").GetComponent<DialogueCost>();
            // UnlockSeason is passed as the callback and receives the number of the button the
            // player chose; the same unlockCost is charged there.
            dlgCost.Init(string.Empty,
                    SpriteProvider.Instance.GetSprite("icon-unlock-big"),
                    Localization.Get("unlockTrack"),
                    Localization.Get("unlock").ToUpper(),
                    Localization.Get("no").ToUpper(),
                    seasonStatic.unlockCost,
                    UnlockSeason, false, string.Empty, string.Empty);
        }
    }


    private void UnlockSeason(int selectNum)
    {
        SeasonStatic seasonStatic = SeasonStatic.GetSeasonStatic(gameMode)[seasonNum];
        SeasonData seasonData = DataClass.Instance.userData.GetPlayData(gameMode).seasonData[seasonNum];

        UserData userData = DataClass.Instance.userData;

        // Only choice 0 spends anything; any other choice leaves the season locked and changes
        // nothing.
        if (selectNum == 0)
        {
            // Nothing changes unless ConsumeCost returns true; otherwise the not-enough-credit
            // popup is shown for the same cost.
            if (userData.ConsumeCost(seasonStatic.unlockCost))
            {
                // Setting 0 moves the season into the unlocked state tested by UpdateUI and
                // ButtonAct_Selected. The save comes last, after the slot has been redrawn.
                seasonData.playableStageMaxNum = 0;
                userData.GetPlayData(gameMode).RaisePlayableSeasonMaxNum(seasonNum);

                PrefabProvider.Instance.InstancePrefab("unlockVSDlg", string.Format(Localization.Get("itemUnlock"), Localization.Get("track")), "UIAnchor");
                UpdateUI();
                DataClass.Instance.SaveUserData();
            }
            else
            {
                NotEnoughCredit.PopNotEnoughDig(seasonStatic.unlockCost, null);
            }
        }
    }
}
