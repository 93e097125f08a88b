/*
 * Fills the pre-start popup for a normal stage with the track name, the one-based stage number,
 * the best and last times split into seconds and hundredths, each pass time from the season data,
 * and the best medal icon. Its start button sends "START" to the sub-game state machine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

// 시작하기 전에 관련 정보 PopUp
public class GameStartUI : MonoBehaviour
{
	public Text trackNameText;
	public Text stageNumText;
	public Text bestRecordText;
	public Text lastRecordText;
	public GameObject recordObj;

	public Text[] recordText;
	public Image medalBestImage;
	
	//=========================================================================
	public void ButtonAct_Start()
	{
		SubGameControl.Instance.fsm.SendEvent("START");
	}

	void OnEnable()
	{
		if( !StartFlag.isStart || DataClass.Instance == null)
			return;
		UpdateUI();
	}

	void UpdateUI()
	{
		var userData = DataClass.Instance.userData;
		var seasonStatic = DataClass.Instance.GetSelectedSeasonStatic();

		trackNameText.text = Localization.Get( seasonStatic.fieldName );
		stageNumText.text = (GameData.selectedStageNum + 1).ToString();

		var stageData = userData.GetPlayData(GameData.selectedGameMode).GetStageData(GameData.selectedSeasonNum, GameData.selectedStageNum);
		if (stageData == null || stageData.bestTime == 0.0f)
		{
			recordObj.SetActive(false);
		}
		else
		{
			recordObj.SetActive(true);

			int second;
			int milisecond;
			
			second = (int)stageData.bestTime;
			// Hundredths are truncated, not rounded, so 16.057 gives 16 and 5 and is shown as
			// "16.05".
			milisecond = (int)((stageData.bestTime - second) * 100);
			bestRecordText.text = string.Format("{0}<size=36>.{1:00} <color=#7F5353>sec</color></size>", second, milisecond);

			second = (int)stageData.lastTime;
			milisecond = (int)((stageData.lastTime - second) * 100);
			lastRecordText.text = string.Format("{0}<size=36>.{1:00} <color=#7F5353>sec</color></size>", second, milisecond);
		}

		for (int i = 0; i < recordText.Length; ++i)
		{
			// Text i shows the season's i-th pass time for this stage, with two decimals and an
			// "s".
			recordText[i].text = string.Format("{0:0.00}s", seasonStatic.GetPassRecord( GameData.selectedStageNum, i ));
		}

		// A medal color of 0 means no medal and hides the image. Otherwise color 2, for example,
		// loads "icon-medal-02" and resizes the image to the sprite.
		if (stageData == null || stageData.medalColor == 0)
		{
			medalBestImage.gameObject.SetActive(false);
		}
		else
		{
			medalBestImage.gameObject.SetActive(true);
			medalBestImage.sprite = SpriteProvider.Instance.GetSprite(string.Format( "icon-medal-{0:00}", stageData.medalColor));
			medalBestImage.SetNativeSize();
		}
	}
}
