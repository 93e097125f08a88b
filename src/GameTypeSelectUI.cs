/*
 * Keeps the Single, VS and Championship Cup tabs in step with the selected game type. Startup sets
 * the type from a string argument without sending any event. TabSelect, reached from the three
 * buttons, also records the type in user data and GameData and sends the matching event to the
 * main game state machine.
 */
using UnityEngine;

//=============================================================================
// 게임 타입
//=============================================================================
public class GameTypeSelectUI : DCObject
{
	public DCTab[] btnTab;

	DCGameType currentType;
	
	//=========================================================================
	public override void Startup(object arg)
	{
		// An argument that is not a string, or not "single", "vs" or "championCup", leaves
		// currentType as it was, and that value is still written to user data.
		string gameType = string.Empty;
		if (arg != null)
			gameType = arg as string;

		if( gameType == "single" )
		{
			currentType = DCGameType.Single;
			GameData.selectedGameType = DCGameType.Single;
			for (int i = 0; i < btnTab.Length; ++i)
			{
				btnTab[i].TabSelectImmediatly((int)DCGameType.Single);
			}
		}
		if( gameType == "vs" )
		{
			currentType = DCGameType.VS;
			GameData.selectedGameType = DCGameType.VS;
			for (int i = 0; i < btnTab.Length; ++i)
			{
				btnTab[i].TabSelectImmediatly((int)DCGameType.VS);
			}
		}
		if( gameType == "championCup" )
		{
			currentType = DCGameType.ChampionCup;
			GameData.selectedGameType = DCGameType.ChampionCup;
			for (int i = 0; i < btnTab.Length; ++i)
			{
				btnTab[i].TabSelectImmediatly((int)DCGameType.ChampionCup);
			}
		}

		DataClass.Instance.userData.lastGameType = currentType;

		base.Startup(arg);
	}

	//=========================================================================
	public void TabSelect(int num)
	{
		for (int i = 0; i < btnTab.Length; ++i)
		{
			btnTab[i].TabSelect(num);
		}

		// The tab index is cast straight to the enum, so 0, 1 and 2 must match Single, VS and
		// ChampionCup. Any other value only moves the tabs.
		currentType = (DCGameType)num;
		switch (currentType)
		{
		case DCGameType.Single:
			DataClass.Instance.userData.lastGameType = DCGameType.Single;
			GameData.selectedGameType = DCGameType.Single;
			GameControl.Instance.fsm.SendEvent("SINGLE");
			break;
		case DCGameType.VS:
			DataClass.Instance.userData.lastGameType = DCGameType.VS;
			GameData.selectedGameType = DCGameType.VS;
			if ( SeasonSelectUI.isStageSelectMode)
				GameControl.Instance.fsm.SendEvent("VS_RIVAL");
			else
				GameControl.Instance.fsm.SendEvent("VS_TRACK");
			break;
		case DCGameType.ChampionCup:
			DataClass.Instance.userData.lastGameType = DCGameType.ChampionCup;
			GameData.selectedGameType = DCGameType.ChampionCup;
			// The championship screens read the track heat data from
			// GameData.currentTrackHeatData, so the mode's most recent data is loaded before the
			// event is sent.
			GameData.currentTrackHeatData = DataClass.Instance.userData.GetChampCupRecentTrackHeatData(GameData.selectedGameMode);
			GameControl.Instance.fsm.SendEvent("CHAMPIONCUP");
			break;
		}
	}

	//=========================================================================
	public void ButtonAct_TabSingle() { TabSelect(0); }
	public void ButtonAct_TabVS() { TabSelect(1); }
	public void ButtonAct_TabChampionCup() { TabSelect(2); }

}
