/*
 * Fills a pre-start popup for a bonus stage from the selected mode, season and stage. Its start
 * button sends "START" to the sub-game state machine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

// 시작하기 전에 관련 정보 PopUp
public class BonusGameStartUI : MonoBehaviour
{
	public Text stageNumText;
	public Text bestRecordText;
	public Text lastRecordText;
	public GameObject recordObj;
	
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

		stageNumText.text = (GameData.selectedStageNum + 1).ToString();

		var stageData = userData.GetPlayData(GameData.selectedGameMode).GetStageData(GameData.selectedSeasonNum, GameData.selectedStageNum);
		// A stored best time of zero counts as no record, so the record panel is hidden. Otherwise
		// times are shown rounded to whole units, so 12.6 shows as "13".
		if (stageData == null || stageData.bestTime == 0.0f)
		{
			recordObj.SetActive(false);
			return;
		}
		else
		{
			recordObj.SetActive(true);
			bestRecordText.text = string.Format("{0:0}", stageData.bestTime);
			lastRecordText.text = string.Format("{0:0}", stageData.lastTime);
		}
	}
}
