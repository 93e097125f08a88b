/*
 * Offers two ways to turn on auto-push mode: an ad button, shown only when a video is ready, and a
 * paid button that spends AppData's autoPushCost. Both end in ActivateAutoPush, which sets
 * GameData.IsAutoPushMode, spawns an effect at the pressed button's anchor, adds to the saved
 * AutoPushUseCount, starts the "autoPushActive" object and quits this panel. The ad path also
 * raises GameData.isWactingVideo. The next OnEnable that sees that flag takes 4 back off the
 * count, never going below zero.
 */
using UnityEngine;

/// <summary>
/// Auto push UI.
/// </summary>
public class AutoPushUI : MonoBehaviour 
{
    public GameObject autoEffect;
    public GameObject adsButton;
    public Transform adAutoEffectPos;
    public Transform costAutoEffectPos;
    public DCCostControl autoCost;
    public DCTab[] iconTab;

    void OnEnable()
    {
        // Once auto-push is on, the panel hides itself at once and both buttons return early, so
        // activation cannot run twice.
        if (GameData.IsAutoPushMode)
        {
            gameObject.SetActive(false);
            return;
        }

        if (GameData.isWactingVideo)
        {
            GameData.isWactingVideo = false;
            
            UserData saveData = DataClass.Instance.userData;
            
            // Example: a count of 6 becomes 2, and a count of 3 is clamped to 0 rather than -1.
            saveData.AutoPushUseCount = Mathf.Max(0, saveData.AutoPushUseCount - 4);
            ToasterMessage.Instance.SetPrefabMessage(PrefabProvider.Instance.GetPrefabObject("autoRemoveMsgText"), string.Format("-{0}", 4), 0.3f, true, "failed");
        }
        
        adsButton.SetActive(ADSController.IsVideoReady());

        autoCost.Cost = AppData.Instance.autoPushCost;
        // Luge selects the second icon on every tab; every other mode selects the first.
        int iconNum = GameData.selectedGameMode == DCGameMode.Luge ? 1 : 0;
        for (int i = 0; i < iconTab.Length; ++i)
            iconTab[i].TabSelect(iconNum);
    }

    public void ButtonAct_AutoPush()
    {
        if (GameData.IsAutoPushMode)
            return;

        ActivateAutoPush(0);
    }

    public void ButtonAct_AutoPushCost()
    {
        if (GameData.IsAutoPushMode)
            return;

        UserData saveData = DataClass.Instance.userData;
        if (saveData.ConsumeCost(AppData.Instance.autoPushCost))
        {
            DCUtility.soundPopAtOrigin("buy", false);
            ActivateAutoPush(1);
        }
        else
        {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get(AppData.Instance.autoPushCost.type == DCCostType.bucks ? "notEnoughBucks" : "notEnoughCoin"), "failed");
        }
    }

    void ActivateAutoPush(int type)
    {
        GameData.IsAutoPushMode = true;
        DCUtility.soundPopAtOrigin("buy", false);

        Transform effectObject = PoolManagerUtility.Spawn(string.Empty, autoEffect, "UIAnchor");
        effectObject.position = (type == 0 ? adAutoEffectPos : costAutoEffectPos).position;

        GameControl.Instance.RemoveTip("autoPush");

        UserData saveData = DataClass.Instance.userData;
        if (type == 0)
        {
            GameData.isWactingVideo = true;
            
            ++saveData.AutoPushUseCount;
        }
        else
        {
            saveData.AutoPushUseCount += 5;
        }
        
        GameObjectProvider.Instance.StartupObject("autoPushActive", null);
        GameObjectProvider.Instance.QuitObject(gameObject);
    }
}
