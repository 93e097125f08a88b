/*
 * Runs the versus lobby. On enable it clamps the player count, sets the reward cap from the user
 * level and fills the rival slots with waiting entries. It then syncs the user record through the
 * Firebase manager, requests rivals and recomputes the coin reward. Rival slots call back into
 * AddPlayerCount and SubPlayerCount, and the plus and minus buttons step the reward tier. On
 * disable it stops character loading, signals the select state off and saves the player count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


using UnityEngine.UI;

public class VSSelectUI : MonoBehaviour {
	public DCNumberCounting rewardCoinCount;
	public Text startCoinText;
	public RewardCoinUI rewardCoinUI;
	public RewardCoinControl rewardCoinControl;
	public Image rewardPlusImage;
	public GameObject rewardLockObj;
	public Text rewardLockLevelText;

	/// <summary>
	/// currentReward indexes AppData.vsReward and is capped by both maxReward and 6.
	/// </summary>
	private int currentReward;
	private int maxReward;

	public VSRivalSlotUI[] rivalSlotUI;

	public Text playerCountText;
	private int playerCount;



	void Awake () {
		rewardCoinControl.Init();
	}

	void OnEnable () {
		UpdateUI();
	}

	/// <summary>
	/// Rebuilds the lock label after a language change, using the same level formula as
	/// UpdateCoinReward.
	/// </summary>
	void OnLocalize()
	{
		rewardLockLevelText.text = string.Format("{0} <size=48>{1}</size>", Localization.Get("level").ToUpper(), (maxReward + 1) * 5);
	}

	void OnDisable () {
		if (CharacterHandler.Instance != null)
        {
            CharacterHandler.Instance.StopAllLoading();
        }
        GameData.OnVsSelectState.doAction(false);
		DataClass.Instance.userData.currentVSPlayerCount = GameData.currentVSPlayerCount;
		DataClass.Instance.SaveUserData();
    }

	public void UpdateUI () {
		// The saved count is clamped to 1..4 and then to VSLevel+1; VSLevel 1 allows at most 2.
		GameData.currentVSPlayerCount = Mathf.Clamp(DataClass.Instance.userData.currentVSPlayerCount, 1, 4);
		if (GameData.currentVSPlayerCount > DataClass.Instance.userData.VSLevel + 1)
			GameData.currentVSPlayerCount = DataClass.Instance.userData.VSLevel + 1;
		SeasonSelectUI.isStageSelectMode = true;
		ChampSeasonSelectUI.isHeatSelectMode = true;
		// Integer division means levels 0-3 give 0, levels 4-8 give 1 and level 9 gives 2.
		maxReward = (DataClass.Instance.userData.Level + 1) / 5;
		InitPlayer();
		UpdateCoinReward();
		GameData.OnVsSelectState.doAction(true);
	}

	void UpdateCoinReward (bool isAnim = false, params Vector3[] coinSources) {
		GameData.SelectedVSRewardNum = currentReward;
		// The lock shows only at the cap while the tier is under 6. Its label asks for level
		// (maxReward+1)*5, which is 10 when maxReward is 1.
		if (currentReward == maxReward && currentReward < 6) {
			rewardPlusImage.color = Color.red;
			rewardLockObj.SetActive(true);
			rewardLockLevelText.text = string.Format("{0} <size=48>{1}</size>", Localization.Get("level").ToUpper(), (maxReward + 1) * 5);
		} else {
			rewardPlusImage.color = Color.white;
			rewardLockObj.SetActive(false);
		}
		// The base amount is multiplied by one plus the online rivals, then half the base,
		// truncated, is removed per bot. Amount 100 with two online rivals, one of them a bot,
		// gives 300 - 50 = 250.
		int coinReward = AppData.Instance.vsReward[currentReward].amount * (1 + GetOnlineRivalCount());
		int botCount = GetOnlineBotCount();
		if (botCount > 0)
		{
			coinReward = coinReward - botCount * (int)(AppData.Instance.vsReward[currentReward].amount * 0.5f);
		}
		GameData.currentVSRewardCoin = coinReward;
		rewardCoinCount.Val = coinReward;

		// This sets the number of coins shown. Tier 1 with two online rivals gives 150 * 3 / 25 =
		// 18 by integer division.
		rewardCoinControl.SetCoin((currentReward * 50 + 100) * (1 + GetOnlineRivalCount()) / 25, isAnim, coinSources);

		startCoinText.text = AppData.Instance.vsReward[currentReward].amount + "";
	}

	private void UpdatePlayerCount() {
		playerCountText.text = string.Format("{0} : 1", playerCount);
	}

	void InitPlayer() {

		for (int i = 0; i < rivalSlotUI.Length; i++) {
			rivalSlotUI[i].Init(gameObject);
		}

		playerCount = 0;
		UpdatePlayerCount();

		// The callbacks below capture this local, so they update exactly the slots requested here
		// even if GameData.currentVSPlayerCount changes meanwhile.
		int playCount = GameData.currentVSPlayerCount;

		for (int i = 0; i < playCount; i++) {
			rivalSlotUI[i].WaitingPlayer();
		}
		// serverID 0 is treated as not yet registered, so a new record is created instead of an
		// existing one being saved.
		if (DataClass.Instance.userData.serverID == 0)
		{
			FirebaseDBManager.Instance.CreateUserData(GameServiceManager.Instance.playerInfo.id);
		}
		else
		{
			FirebaseDBManager.Instance.SaveUserData(DataClass.Instance.userData.serverID, GameServiceManager.Instance.playerInfo.id);
		}
		
		// With fewer than ten virtual players cached, more user data is loaded first and the rival
		// request runs in its completion callback; otherwise rivals are requested at once.
		if(FirebaseDBManager.Instance.virtualPlayers.Count < 10) 
		{
			FirebaseDBManager.Instance.RandomLoadUserData((userNum) =>
			{
				CharacterHandler.Instance.RemoveAllVSPlayer();
				// The callback marks every requested slot with the same success flag.
				CharacterHandler.Instance.ReceiveVSPlayer(0, playCount, (num, success) =>
				{
					for (int i = 0; i < playCount; i++)
					{
						rivalSlotUI[i].OnlinePlayer(success);
					}
				});
			});
		}
		else
		{
			CharacterHandler.Instance.RemoveAllVSPlayer();
			CharacterHandler.Instance.ReceiveVSPlayer(0, playCount, (num, success) =>
			{
				for (int i = 0; i < playCount; i++)
				{
					rivalSlotUI[i].OnlinePlayer(success);
				}
			});
		}
	}

	/// <summary>
	/// Called by a rival slot. The live count replaces GameData.currentVSPlayerCount, and the
	/// slot's position becomes the coin animation source.
	/// </summary>
	public void AddPlayerCount(VSRivalSlotUI slot) {
		playerCount ++;
		GameData.currentVSPlayerCount = playerCount;
		UpdatePlayerCount();
		UpdateCoinReward(isAnim: true, coinSources: slot.transform.position);
	}

	public void SubPlayerCount(VSRivalSlotUI slot) {
		playerCount --;
		GameData.currentVSPlayerCount = playerCount;
		UpdatePlayerCount();
		UpdateCoinReward(isAnim: true, coinSources: slot.transform.position);
	}

	/// <summary>
	/// Readies the slot after the current VSLevel; at VSLevel 3 the index would pass 3, so nothing
	/// happens.
	/// </summary>
	public void VSPlayerUnlodk() {
		var user = DataClass.Instance.userData;
		if (user.VSLevel < 3) {
			rivalSlotUI[user.VSLevel+1].Init(gameObject);
		}
	}

	
	/// <summary>
	/// The coin sources are the credit display plus each online rival slot.
	/// </summary>
	Vector3[] GetCoinResources()
	{
		var sourceList = new List<Vector3>();
		sourceList.Add(CreditUI.coinTextTrans.position);
		for(var i = 0; i < rivalSlotUI.Length; i++)
		{
			if(rivalSlotUI[i].slotState == VSRivalSlotUI.VSSlotState.Online)
			{
				sourceList.Add(rivalSlotUI[i].transform.position);
			}
		}
		return sourceList.ToArray();
	}

	int GetOnlineRivalCount()
	{
		var result = 0;
		for(var i = 0; i < rivalSlotUI.Length; i++)
		{
			if(rivalSlotUI[i].slotState == VSRivalSlotUI.VSSlotState.Online)
			{
				result++;
			}
		}
		return result;
	}

	int GetOnlineBotCount()
	{
		var result = 0;
		for(var i = 0; i < rivalSlotUI.Length; i++)
		{
			if(rivalSlotUI[i].slotState == VSRivalSlotUI.VSSlotState.Online)
			{
				// The slot's number indexes CharacterHandler's vsPlayer list, not the slot array.
				if(CharacterHandler.Instance.vsPlayer[rivalSlotUI[i].number].isBot == true)
					result++;
			}
		}
		return result;
	}

	int GetWaitinglineRivalCount()
	{
		var result = 0;
		for(var i = 0; i < rivalSlotUI.Length; i++)
		{
			if(rivalSlotUI[i].slotState == VSRivalSlotUI.VSSlotState.Waiting)
			{
				result++;
			}
		}
		return result;
	}

	public void ButtonAct_Plus () {
		// At the tier cap but below 6, a toast names the required level and a failure sound plays;
		// at tier 6 the press does nothing.
		if (currentReward < maxReward &&  currentReward < 6) {
			currentReward++;
			UpdateCoinReward(true, coinSources: GetCoinResources());
			DCUtility.SoundPopAtOrigin("buy2", false);
		} else if (currentReward < 6) {
			ToasterMessage.Instance.SetSimpleMessage(string.Format(Localization.Get("levelRequire"), string.Format("<color=red>{0}</color>", (maxReward + 1) * 5)), "pop");
			DCUtility.soundPopAtOrigin("failed");
		}
	}

	public void ButtonAct_Minus () {
		if (currentReward > 0) {
			currentReward--;
			UpdateCoinReward(true, GetCoinResources());
			DCUtility.SoundPopAtOrigin("buy2", false);
		} else {
			DCUtility.soundPopAtOrigin("failed");
		}
	}

	public void ButtonAct_Play () {
		// Blocks play while any slot is still waiting or when no slot is online.
		if(GetWaitinglineRivalCount() > 0 || GetOnlineRivalCount() == 0)
		{
			ToasterMessage.Instance.SetSimpleMessage(Localization.Get("waitingOtherPlayer"), string.Empty);
			return;
		}
		var userData = DataClass.Instance.userData;
		// The entry cost is the selected tier's vsReward entry. Without enough credit, a
		// not-enough popup opens instead of VS_START being sent.
		if (userData.IsExistCost(AppData.Instance.vsReward[currentReward])) {
			GameControl.Instance.fsm.SendEvent("VS_START");
		} else {
            NotEnoughCredit.PopNotEnoughDig(AppData.Instance.vsReward[currentReward]);
		}
	}
}
