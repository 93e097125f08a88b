/*
 * One rival slot in a versus lobby, identified by number, moving through the VSSlotState values
 * with a matching Animator state. Init marks slots past the user's VSLevel as locked and hides all
 * but the first of them; the others start offline. A slot goes to waiting while a player is
 * sought. OnlinePlayer or the ButtonActA_AddPlyer callback then fills it from
 * CharacterHandler.Instance.vsPlayer[number] or returns it to offline. The slot reports to its
 * activator by SendMessage (AddPlayerCount, SubPlayerCount, SelectSlot, VSPlayerUnlodk), and
 * unlocking pays a cost from AppData and raises VSLevel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class VSRivalSlotUI : MonoBehaviour
{
    /// <summary>
    /// Set by Init; receives this slot's notifications by SendMessage.
    /// </summary>
    GameObject activator;

    public Animator stateAnim;

    public int number;

    public Image playerIconImage;

    public Image flagImage;

    public Sprite profileIcon;

    public Text levelText;

    public Text nameText;

    public bool isWaiting = false;

    /// <summary>
    /// True while enabled. Player results that arrive while the slot is disabled are dropped.
    /// </summary>
    public bool isVisible = false;

    [HideInNormalInspector]
    public VSSlotState slotState;

    public enum VSSlotState
    {
        Locked,
        Online,
        Offline,
        Waiting
    }

    void OnEnable()
    {
        isVisible = true;
    }

    void OnDisable()
    {
        isVisible = false;
        StopAllCoroutines();
    }

    public void Init(GameObject act)
    {
        activator = act;
        playerIconImage.sprite = profileIcon;
        // With VSLevel 2, slot 3 is shown locked, slots 4 and up are deactivated, and slots 1 and
        // 2 start offline.
        if (number > DataClass.Instance.userData.VSLevel)
        {
            this.gameObject.SetActive(number <= DataClass.Instance.userData.VSLevel + 1);
            stateAnim.Play("locked");
            slotState = VSSlotState.Locked;
        }
        else
        {
            stateAnim.Play("offline");
            slotState = VSSlotState.Offline;
        }
    }

    public void WaitingPlayer()
    {
        stateAnim.Play("waiting");
        slotState = VSSlotState.Waiting;

        isWaiting = true;
    }

    /// <summary>
    /// Fills the slot from vsPlayer[number]. The level is shown as the stored level + 1, so a
    /// stored 0 reads 1. It also sets the name and a flag sprite loaded from Resources by flag
    /// code; an empty or "undefined" code makes the flag fully transparent. It then starts the
    /// avatar load, polls for the result in SetImage, and tells the activator a player was added.
    /// </summary>
    void OnlineUpdateUI()
    {
        stateAnim.Play("online");
        slotState = VSSlotState.Online;

        // levelText
        levelText.text = string.Format("{0} <size=48>{1}</size>", Localization.Get("level"), CharacterHandler.Instance.vsPlayer[number].level + 1);
        
        // nameText
        nameText.text = CharacterHandler.Instance.vsPlayer[number].name;

        // playerIconImage
        GameServiceManager.Instance.LoadProfileIcon(CharacterHandler.Instance.vsPlayer[number].avatarURL);

        string flagCode = CharacterHandler.Instance.vsPlayer[number].flagCode;

        if (flagImage != null)
        {
            if (string.IsNullOrEmpty(flagCode) == true || flagCode == "undefined")
            {
                flagImage.color = new Color(0, 0, 0, 0);
            }
            else
            {
                flagImage.color = Color.white;
                flagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", flagCode));
            }
        }

        // SetImage keeps polling after this returns; OnDisable stops it.
        StartCoroutine(SetImage());

        if (activator != null)
            activator.SendMessage("AddPlayerCount", this);
    }

    public void OnlinePlayer(bool success)
    {
        Debug.Log("OnlinePlayer");
        // isWaiting is checked for seek aleady OnlineUpdateUI()
        if (isWaiting == false || isVisible == false)
            return;

        Debug.Log("OnlinePlayer[" + number + "] : " + success);

        isWaiting = false;
        // Success without a player record still ends in offline.
        if (success && CharacterHandler.Instance.vsPlayer[number] != null)
        {
            OnlineUpdateUI();
        }
        else
        {
            stateAnim.Play("offline");
            slotState = VSSlotState.Offline;
        }
    }

    public void BottonAct_Selected()
    {
        if (activator != null)
            activator.SendMessage("SelectSlot", this);
    }

    void OnLocalize()
    {
        // Re-renders only the level line in the new language, and only when the vsPlayer array is
        // long enough and holds a record at number.
        if (CharacterHandler.Instance.vsPlayer != null && CharacterHandler.Instance.vsPlayer.Length > number && CharacterHandler.Instance.vsPlayer[number] != null)
            levelText.text = string.Format("{0} <size=48>{1}</size>", Localization.Get("level"), CharacterHandler.Instance.vsPlayer[number].level + 1);
    }

    // bot player add
    public void ButtonActA_AddPlyer()
    {
        // Shows the default icon and the waiting state at once, then asks CharacterHandler to fill
        // vsPlayer[number]. The callback ends in online or offline, as OnlinePlayer does.
        playerIconImage.sprite = profileIcon;

        stateAnim.Play("waiting");
        slotState = VSSlotState.Waiting;

        isWaiting = true;
        CharacterHandler.Instance.ReceiveVSPlayer(number, 1, (num, success) =>
        {
            // As in OnlinePlayer, a hidden slot takes no result.
            if (isVisible == false)
                return;

            isWaiting = false;
            if (success && CharacterHandler.Instance.vsPlayer[number] != null)
            {
                OnlineUpdateUI();
            }
            else
            {
                stateAnim.Play("offline");
                slotState = VSSlotState.Offline;
            }
        });
    }

    public void ButtonAct_RemovePlayer()
    {
        stateAnim.Play("offline");
        slotState = VSSlotState.Offline;
        // Only the player's id is cleared; the record itself stays in the array.
        if (CharacterHandler.Instance.vsPlayer[number] != null)
            CharacterHandler.Instance.vsPlayer[number].id = string.Empty;

        // A pending request is cancelled without messaging the activator; otherwise SubPlayerCount
        // is sent.
        if (isWaiting == true)
        {
            isWaiting = false;
            CharacterHandler.Instance.CancelAddPlayer(number);
        }
        else
        {
            if (activator != null)
                activator.SendMessage("SubPlayerCount", this);
        }
    }

    public void ButtonAct_UnlockPlayer()
    {
        UserData userData = DataClass.Instance.userData;
        // Only the next slot can be unlocked, because unlockNum = number - 1 must equal VSLevel.
        // With VSLevel 2, slot 3 qualifies and costs vsRivalUnlockCost[2].
        int unlockNum = number - 1;

        if (unlockNum != userData.VSLevel)
            return;

        DialogueCost costDlg = PrefabProvider.Instance.InstancePrefab("dlgCost").GetComponent<DialogueCost>();
        costDlg.Init(string.Empty, SpriteProvider.Instance.GetSprite("icon-unlock-big"), Localization.Get("unlockIt"), Localization.Get("unlock").ToUpper(), Localization.Get("cancel").ToUpper(), AppData.Instance.vsRivalUnlockCost[unlockNum], Action_UnlockSlot);
    }

    /// <summary>
    /// Callback from the cost dialog: selectNum 0 pays and any other value does nothing. The
    /// VSLevel check is repeated so that a dialog left open cannot unlock a slot that is no longer
    /// next.
    /// </summary>
    void Action_UnlockSlot(int selectNum)
    {
        UserData userData = DataClass.Instance.userData;
        int unlockNum = number - 1;

        if (unlockNum != userData.VSLevel)
            return;

        if (selectNum == 0)
        {
            if (userData.ConsumeCost(AppData.Instance.vsRivalUnlockCost[unlockNum]))
            {
                stateAnim.Play("offline");
                slotState = VSSlotState.Offline;
                userData.VSLevel++;
                activator.SendMessage("VSPlayerUnlodk");
                PrefabProvider.Instance.InstancePrefab("unlockVSDlg", string.Format(Localization.Get("itemUnlock"), string.Format("<color=white>{0} : 1 {1}</color>", userData.VSLevel + 1, Localization.Get("vsPlay"))));
            }
            else
            {
                NotEnoughCredit.PopNotEnoughDig(AppData.Instance.vsRivalUnlockCost[unlockNum]);
            }
        }
    }

    /// <summary>
    /// Polls every 0.2 s until the service holds the avatar for this slot's URL, then applies it.
    /// It waits for as long as the icon is missing, and OnDisable's StopAllCoroutines ends it.
    /// </summary>
    IEnumerator SetImage()
    {
        while (GameServiceManager.Instance.GetProfileIcon(CharacterHandler.Instance.vsPlayer[number].avatarURL) == null)
        {
            yield return new WaitForSeconds(0.2f);
        }

        playerIconImage.sprite = GameServiceManager.Instance.GetProfileIcon(CharacterHandler.Instance.vsPlayer[number].avatarURL);
    }
}
