/*
 * Game mode selection screen. Each button stores the chosen mode in DataClass and sends "SELECT"
 * to the main game state machine. On enable, each mode's slot shows the highest-numbered medal
 * color earned in that mode along with its count, and three totals are filled from user data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

//=============================================================================
/// <summary>
/// 게임 모드 선택 (Bobsleigh / Luge / Skeleton)
/// </summary>
//=============================================================================
public class GameSelectUI : MonoBehaviour
{
	public GameObject[] medalAnchor;
	public Image[] medalImage;
	public Text[] medalCountText;
	public Text[] medalTotalText;

	//=========================================================================
	public void ButtonAct_GameSelect(int num)
	{
		switch (num)
		{
		// A number outside 0 to 2 changes no mode but still sends "SELECT".
		case 0: DataClass.Instance.SetSelectedGameMode(DCGameMode.Bobsleigh); break;
		case 1: DataClass.Instance.SetSelectedGameMode(DCGameMode.Luge); break;
		case 2: DataClass.Instance.SetSelectedGameMode(DCGameMode.Skeleton); break;
		}
		GameControl.Instance.fsm.SendEvent("SELECT");
	}

	//=========================================================================
	void OnEnable()
	{
		if( DataClass.Instance == null || !StartFlag.isStart )
			return;
		UpdateUI();
	}

	//=========================================================================
	public void UpdateUI()
	{
		var userData = DataClass.Instance.userData;

		UpdateSlot(0, userData.GetPlayData(DCGameMode.Bobsleigh));
		UpdateSlot(1, userData.GetPlayData(DCGameMode.Luge));
		UpdateSlot(2, userData.GetPlayData(DCGameMode.Skeleton));

		// The totals are filled in reverse order: text 0 gets medal color 3 and text 2 gets color
		// 1.
		medalTotalText[0].text = userData.GetTotalMedalOf(3).ToString();
		medalTotalText[1].text = userData.GetTotalMedalOf(2).ToString();
		medalTotalText[2].text = userData.GetTotalMedalOf(1).ToString();
	}

	//=========================================================================
	void UpdateSlot(int slotNum, PlayData data)
	{
		int[] medalValue = new int[3];
		for (int i = 0; i < 3; ++i)
			medalValue[i] = data.GetEachMedalColor(i + 1);

		medalAnchor[slotNum].SetActive(false);
		// Scans from color 3 down to color 1 and shows the first color with a nonzero count.
		// Counts 4, 0, 2 for colors 1 to 3 show sprite "icon-medal-03" with 2. With no medals the
		// anchor stays hidden.
		for (int i = 2; i >= 0; --i)
		{
			if (medalValue[i] > 0)
			{
				medalAnchor[slotNum].SetActive(true);
				medalImage[slotNum].sprite = SpriteProvider.Instance.GetSprite(string.Format( "icon-medal-{0:00}", i+1));
				medalCountText[slotNum].text = medalValue[i].ToString();
				break;
			}
		}
	}
}
