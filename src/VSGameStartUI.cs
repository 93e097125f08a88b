/*
 * Fills the versus pre-start popup with the selected VS track name and the local player's slot
 * showing name, level, avatar and flag. Up to four opponent slots come from CharacterHandler, and
 * slots beyond the current VS player count are hidden. Its start button sends "START" to the
 * sub-game state machine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class VSGameStartUI : MonoBehaviour
{
	public Text trackNameText;
	public VSSlotInfo[] vsPlayers;
	public VSSlotInfo playerSlot;

	void Start()
	{
	}

	void OnEnable()
	{
		if( !StartFlag.isStart || DataClass.Instance == null)
			return;
		UpdateUI();
	}

	//=========================================================================
	void UpdateUI()
	{
		var userData = DataClass.Instance.userData;
		var seasonStatic = DataClass.Instance.GetSelectedVSSeasonStatic();

		playerSlot.SetVSPlayerNLevel(SocialService.GetPlayerName(),
									 userData.Level,
			                         GameServiceManager.Instance.playerInfo.avatarURL, SettingData.Instance.nationFlagCode, false);
		trackNameText.text = Localization.Get( seasonStatic.fieldName );

		// Four opponent slots are always walked, so vsPlayers needs at least four entries even
		// when fewer players join.
		for (int i = 0; i < 4; ++i)
		{
			if (i < GameData.currentVSPlayerCount)
			{
				vsPlayers[i].gameObject.SetActive(true);

				vsPlayers[i].SetVSPlayerNLevel(CharacterHandler.Instance.vsPlayer[i].name,
											   CharacterHandler.Instance.vsPlayer[i].level,
											 	CharacterHandler.Instance.vsPlayer[i].avatarURL,
					CharacterHandler.Instance.vsPlayer[i].flagCode, CharacterHandler.Instance.vsPlayer[i].isBot);
			}
			else
			{
				vsPlayers[i].gameObject.SetActive(false);
			}
		}
	}

	//=========================================================================
	public void ButtonAct_Start()
	{
		SubGameControl.Instance.fsm.SendEvent("START");
	}
}
