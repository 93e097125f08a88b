/*
 * A shop screen where the player browses six kinds of items by tab and page, and buys, equips or
 * takes items through a free ad option. OnEnable records the player's gold medal total, fills
 * currentPageList with the index of each tab's equipped item, subscribes to settings changes for
 * the flag image and opens a tab. ButtonAct_BtnTab then picks the item list and page, and the
 * previous and next buttons wrap around that list. Every action ends in UpdateUI, which picks the
 * button and state tabs from the purchased and equipped lists, writes the shown item into GameData
 * and refills the showcase anchor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// 인게임에 아이템을 장착할 수 있는 UI 또는 이를 위해 사용되는 데이터 등을 포함합니다.

public class ShopUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and never cleared here, so it refers to the most recently awakened ShopUI.
    /// </summary>
    public static ShopUI Instance;

    public DCTab activeBtnTab;
    public Text lockRequireGold;
    public DCCostControl itemCostControl;
    public Text itemNameText;

    public DCTab itemStateTab;

    public DCTab[] btnTab;
    public DCTab adTab;

    /// <summary>
    /// Found in Awake through GameObjectProvider and left null if the provider or the
    /// shopItemAnchor object is missing. ButtonAct_BtnTab, UpdateFlagTab and UpdateUI all rely on
    /// it being set.
    /// </summary>
    private ItemShowcaseAnchor itemShowcaseAnchor;

    public ShopItemInfoUI infoSlot;

    public GameObject selectEffect; //아이템 선택 이펙트

    private ItemStatic currentItemStatic;

    private List<ItemStatic> itemList;

    public GameObject[] lockedUniformPrefab;


    // 국기 관련
    public GameObject flagTabObject;
    public Image flagImage;

    /// <summary>
    /// Holds one saved page index per tab, in tab order 0–5. It is kept across tab switches, so
    /// going back to a tab shows the last item viewed there, and it is rebuilt from the equipped
    /// items on each OnEnable.
    /// </summary>
    private List<int> currentPageList;
    private int currentTab;
    private int currentPage;

    /// <summary>
    /// Read from GetTotalMedalOf(3) once per OnEnable, then compared with each item's
    /// requireGoldMedal to decide between buyable and locked.
    /// </summary>
    private int fullGoldMedal;


    private void Awake()
    {
        Instance = this;

        if (GameObjectProvider.Instance != null)
        {
            GameObject anchorTemp = GameObjectProvider.Instance.GetObject("shopItemAnchor");
            if (anchorTemp != null)
            {
                itemShowcaseAnchor = anchorTemp.GetComponent<ItemShowcaseAnchor>();
            }
        }
    }


    private void OnEnable()
    {
        // Skips all setup until StartFlag.isStart is true and DataClass exists. OnDisable applies
        // the same test before it unsubscribes.
        if (StartFlag.isStart == false || DataClass.Instance == null)
        {
            return;
        }

        selectEffect.SetActive(false);

        UserData userData = DataClass.Instance.userData;
        fullGoldMedal = userData.GetTotalMedalOf(3);
        // Sets six entries, one per tab, in the order bobsleigh, luge, skeleton, player, uniform,
        // helmet; ButtonAct_BtnTab indexes this list by tab number.
        SetEquippedPage();

        // The handler added here is removed in OnDisable. The direct call with "flagCode" draws
        // the current flag at once instead of waiting for a change.
        SettingData.Instance.OnSettingChange.OnAction += UpdateFlagTab;
        UpdateFlagTab("flagCode");

        // When a game mode has been chosen, the shop opens on that mode's vehicle tab. Otherwise
        // currentTab keeps its value from the last visit, which is 0 the first time.
        if (GameControl.Instance.gameModeSelected)
        {
            switch (GameData.selectedGameMode)
            {
                case DCGameMode.Bobsleigh:
                    currentTab = 0;
                    break;
                case DCGameMode.Luge:
                    currentTab = 1;
                    break;
                case DCGameMode.Skeleton:
                    currentTab = 2;
                    break;
            }
        }

        ButtonAct_BtnTab(currentTab);
    }


    private void OnDisable()
    {
        if (StartFlag.isStart == false || DataClass.Instance == null)
        {
            return;
        }

        SettingData.Instance.OnSettingChange.OnAction -= UpdateFlagTab;
    }


    void OnLocalize()
    {
        UpdateUI();
    }


    private void SetEquippedPage()
    {
        UserData userData = DataClass.Instance.userData;

        currentPageList = new List<int>();

        // Each line finds the equipped item's ItemStatic and its position in that tab's list. The
        // equipped item must be in its list: IndexOf returns -1 otherwise, and indexing itemList
        // with -1 in ButtonAct_BtnTab throws.
        currentPageList.Add(ItemStatic.listBobsleigh.IndexOf(ItemStatic.dict[userData.GetEquippedItemOf(DCItemType.Bobsleigh)]));
        currentPageList.Add(ItemStatic.listLuge.IndexOf(ItemStatic.dict[userData.GetEquippedItemOf(DCItemType.Luge)]));
        currentPageList.Add(ItemStatic.listSkeleton.IndexOf(ItemStatic.dict[userData.GetEquippedItemOf(DCItemType.Skeleton)]));
        currentPageList.Add(ItemStatic.listPlayer.IndexOf(ItemStatic.dict[userData.GetEquippedItemOf(DCItemType.Player)]));
        currentPageList.Add(ItemStatic.listUniform.IndexOf(ItemStatic.dict[userData.GetEquippedItemOf(DCItemType.Uniform)]));
        currentPageList.Add(ItemStatic.listHelmet.IndexOf(ItemStatic.dict[userData.GetEquippedItemOf(DCItemType.Helmet)]));
    }


    /// <summary>
    /// Tab numbers 0–5 match the order of currentPageList. Any other number leaves itemList and
    /// currentPage as they were for the previous tab.
    /// </summary>
    public void ButtonAct_BtnTab(int num)
    {
        // Every tab strip gets the same selection, so all button groups show the active tab
        // together.
        for (int i = 0; i < btnTab.Length; i++)
        {
            btnTab[i].TabSelect(num);
        }

        currentTab = num;

        switch (currentTab)
        {
            case 0:
                itemList = ItemStatic.listBobsleigh;
                currentPage = currentPageList[0];
                break;
            case 1:
                itemList = ItemStatic.listLuge;
                currentPage = currentPageList[1];
                break;
            case 2:
                itemList = ItemStatic.listSkeleton;
                currentPage = currentPageList[2];
                break;
            case 3:
                itemList = ItemStatic.listPlayer;
                currentPage = currentPageList[3];
                break;
            case 4:
                itemList = ItemStatic.listUniform;
                currentPage = currentPageList[4];
                break;
            case 5:
                itemList = ItemStatic.listHelmet;
                currentPage = currentPageList[5];
                break;
        }
        currentItemStatic = itemList[currentPage];

        // The flag picker is shown only on tab 5, the helmet list.
        flagTabObject.SetActive(currentTab == 5);

        itemShowcaseAnchor.TabSelect(currentTab);

        UpdateUI();
    }


    public void ButtonActPrev() //뒤로 가는 버튼이라서 이전으로 표기함.
    {
        // Steps back one item and wraps from the first to the last: with 7 items, page 0 becomes
        // 6. The new page is stored for this tab so that switching tabs keeps it.
        currentPage--;
        if (currentPage < 0)
        {
            currentPage = itemList.Count - 1;
        }
        currentPageList[currentTab] = currentPage;
        currentItemStatic = itemList[currentPage];

        UpdateUI();
    }


    public void ButtonActNext()
    {
        // Steps forward one item and wraps past the end to 0: with 7 items, page 6 becomes 0.
        currentPage++;
        if (currentPage >= itemList.Count)
        {
            currentPage = 0;
        }
        currentPageList[currentTab] = currentPage;
        currentItemStatic = itemList[currentPage];

        UpdateUI();
    }


    private void UpdateFlagTab(string arg)
    {
        // Reacts only to the flagCode setting key and ignores every other key. The sprite is
        // loaded from Resources at flag/tex-flag-<code>; Resources.Load returns null when no such
        // sprite exists.
        if (arg == "flagCode")
        {
            flagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", SettingData.Instance.nationFlagCode));

            itemShowcaseAnchor.UpdateFlag();
        }
    }


    // 무료 버튼
    public void ButtonAct_FreeUse()
    {
        // Proceeds only for an item that is not owned, allows the free ad option and still has a
        // free ad count of 0. ActionFreeAdUseOK sets that count to 1, so any later press here is
        // refused while the count stays above 0.
        UserData userData = DataClass.Instance.userData;

        if (userData.purchasedItemList.Contains(currentItemStatic.itemId))
        {
            return;
        }
        
        if (currentItemStatic.isAdFreeAvailable == false)
        {
            return;
        }
        
        if (userData.GetItemFreeAdCount(currentItemStatic.itemId) > 0)
        {
            return;
        }

        ActionFreeAdUseOK();
    }


    //광고 완료시
    public void ButtonAct_FreeEuip()
    {
        // Works the opposite way to ButtonAct_FreeUse: it equips an item that is not owned only
        // after its free ad count is above 0. It does not change the count and does not save.
        UserData userData = DataClass.Instance.userData;

        if (userData.purchasedItemList.Contains(currentItemStatic.itemId))
        {
            return;
        }

        if (currentItemStatic.isAdFreeAvailable == false)
        {
            return;
        }

        if (userData.GetItemFreeAdCount(currentItemStatic.itemId) <= 0)
        {
            return;
        }

        userData.EquipItem(currentItemStatic);

        UpdateUI();
    }


    private void ActionFreeAdUseOK()
    {
        UserData userData = DataClass.Instance.userData;

        ToasterMessage.Instance.SetSimpleMessage(string.Format(Localization.Get("itemAdUse"), Localization.Get(currentItemStatic.itemName)), string.Empty);

        // Equips the item first, then records the count of 1 that lets ButtonAct_FreeEuip equip it
        // again and makes UpdateUI select ad tab state 1.
        userData.EquipItem(currentItemStatic);
        userData.SetItemFreeAdCount(currentItemStatic.itemId, 1);

        UpdateUI();
    }


    // 구매버튼
    public void ButtonAct_Buy()
    {
        UserData userData = DataClass.Instance.userData;

        // A purchase needs the item to be unowned and fullGoldMedal to be at least its
        // requireGoldMedal. Both guards return before the save at the end.
        if (userData.purchasedItemList.Contains(currentItemStatic.itemId))
        {
            return;
        }
        
        if (fullGoldMedal < currentItemStatic.requireGoldMedal)
        {
            return;
        }

        // ConsumeCost decides success. On success the item is added to the purchase list and
        // equipped, and any free ad count is reset to 0 so the item no longer shows the ad option.
        if (userData.ConsumeCost(currentItemStatic.cost))
        {
            userData.purchasedItemList.Add(currentItemStatic.itemId);

            userData.EquipItem(currentItemStatic);

            if (userData.GetItemFreeAdCount(currentItemStatic.itemId) > 0)
            {
                userData.SetItemFreeAdCount(currentItemStatic.itemId, 0);
            }

            UpdateUI();
            PopBuyDlg();

        }
        else
        {
            NotEnoughCredit.PopNotEnoughDig(currentItemStatic.cost, null);
        }

        // Runs after both guards pass, whether or not ConsumeCost succeeded.
        DataClass.Instance.SaveUserData();
    }


    private void PopBuyDlg()
    {

        PrefabProvider.Instance.InstancePrefab("purchaseDlg", string.Format(Localization.Get("itemBuy"), Localization.Get(currentItemStatic.itemName)), "UIAnchor");
    }


    public void ButtonAct_Locked()
    {
        ToasterMessage.Instance.SetSimpleMessage(string.Format(Localization.Get("medalRequire"), currentItemStatic.requireGoldMedal), string.Empty);
    }


    public void ButtonAct_Equip()
    {
        UserData userData = DataClass.Instance.userData;

        // Equips only an item that is owned and not already equipped. It then shows the effect,
        // plays the sound and saves.
        if (userData.equippedItemList.Contains(currentItemStatic.itemId) || userData.purchasedItemList.Contains(currentItemStatic.itemId) == false)
        {
            return;
        }

        PopSelectEffect();

        DCUtility.soundPopAtOrigin("equip", false);

        userData.EquipItem(currentItemStatic);

        UpdateUI();

        DataClass.Instance.SaveUserData();
    }


    // 장비 아이템 선택 Happy Effect
    public void PopSelectEffect()
    {
        selectEffect.SetActive(true);
        itemShowcaseAnchor.PopSelectEffect();
    }


    public void ButtonAct_PopUpgradeDlg()
    {
        UserData userData = DataClass.Instance.userData;

        if (userData.purchasedItemList.Contains(currentItemStatic.itemId))
        {
            PrefabProvider.Instance.InstancePrefab("dlg-upgrade", null, "UIAnchor");
        }
        else
        {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("buyMsg"), "failed");
        }
    }


    private void UpdateUI()
    {
        UserData userData = DataClass.Instance.userData;

        infoSlot.Init(currentItemStatic);

        itemNameText.text = Localization.Get(currentItemStatic.itemName);

        GameData.selectedItem = currentItemStatic;

        // The state drives activeBtnTab: 3 when equipped, 1 when owned, otherwise 0 for buyable or
        // 2 when locked by medals. For example, an unowned item needing 5 gold medals with
        // fullGoldMedal at 3 selects 2 and shows 5 as the requirement.
        if (userData.equippedItemList.Contains(currentItemStatic.itemId))
        {
            activeBtnTab.TabSelect(3);
            // itemStateTab shows 3 on the player tab and 1 on other tabs for an equipped item.
            // Both branches of the owned case give 2, and an unowned item gets -1.
            itemStateTab.TabSelect((currentTab == 3) ? 3 : 1);
        }
        else if (userData.purchasedItemList.Contains(currentItemStatic.itemId))
        {
            activeBtnTab.TabSelect(1);
            itemStateTab.TabSelect((currentTab == 3) ? 2 : 2);
        }
        else
        {
            if (fullGoldMedal >= currentItemStatic.requireGoldMedal)
            {
                activeBtnTab.TabSelect(0);
                itemCostControl.Cost = currentItemStatic.cost;
            }
            else
            {
                activeBtnTab.TabSelect(2);
                lockRequireGold.text = currentItemStatic.requireGoldMedal.ToString();
            }
            itemStateTab.TabSelect(-1);
        }

        // The ad tab is used only for items that allow the free ad option and are neither owned
        // nor equipped. It shows state 1 once the free ad has been used, 0 before that, and -1 in
        // every other case.
        if (currentItemStatic.isAdFreeAvailable && !userData.purchasedItemList.Contains(currentItemStatic.itemId) && !userData.equippedItemList.Contains(currentItemStatic.itemId))
        {
            if (userData.GetItemFreeAdCount(currentItemStatic.itemId) > 0)
            {
                adTab.TabSelect(1);
            }
            else
            {
                adTab.TabSelect(0);
            }
        }
        else
        {
            adTab.TabSelect(-1);
        }

        // Clears this tab's showcase before FillObject below places the new object.
        itemShowcaseAnchor.Clear(currentTab);

        // The uniform and player tabs also publish the shown item to GameData; the uniform preview
        // below reads GameData.selectedUniform.
        if (currentTab == 4)
        {
            GameData.selectedUniform = currentItemStatic;
        }
        else if (currentTab == 3)
        {
            GameData.selectedChar = currentItemStatic;
        }
        
        
        // On the uniform tab the preview is built from the equipped character rather than the
        // uniform item itself. The medal check here reads the live total, not fullGoldMedal. A
        // locked uniform shows lockedUniformPrefab[1] when the number at the end of the
        // character's item ID is even, and [0] when it is odd.
        if(currentTab == 4)
        {
            ItemStatic equippedChar = userData.GetEquippedItemStaticOf(DCItemType.Player);

            if(GameData.selectedUniform.requireGoldMedal > DataClass.Instance.userData.GetTotalMedalOf(3))
            {
                itemShowcaseAnchor.FillObject(currentTab, DCUtility.getPostFixOfNumberedString(equippedChar.itemId) % 2 == 0 ? lockedUniformPrefab[1] : lockedUniformPrefab[0]);

            }
            else
            {
                itemShowcaseAnchor.FillObject(currentTab, equippedChar.itemShowcasePrefab);
            }

        }
        else
        {
            itemShowcaseAnchor.FillObject(currentTab, currentItemStatic.itemShowcasePrefab);
        }
    }
}
