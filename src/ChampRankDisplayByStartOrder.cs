/*
 * Shows a three-row ranking for one heat, shifted by heatOffset, built from the records of those
 * who have started so far. Init takes the heat and how many have run. The player's record, marked
 * by country id -1, stays visible even when ranked below third. SetPlayerSlotEffect moves a
 * highlight onto the player's row.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChampRankDisplayByStartOrder : MonoBehaviour 
{
	public int heatOffset;
	public ChampionCupRecordUI[] recordSlot;

	int heat;
	int playCount;

	TrackHeatData trackHeatData;

	public GameObject playerSlotFxObj;


	//====================================================
	public void Init(int heat, int playCount)
	{
		if( trackHeatData == null)
		{
			trackHeatData = GameData.currentTrackHeatData;
		}

		this.heat = heat;
		this.playCount = playCount;

		if (this.playerSlotFxObj != null)
			this.playerSlotFxObj.SetActive(false);

		UpdateUI();
	}

	//====================================================
	public void SetPlayerSlotEffect()
	{
		if (this.playerSlotFxObj == null)
			return;

		for (int i = 0; i < this.recordSlot.Length; ++i)
		{
			if (this.recordSlot[i].heatRecord != null && this.recordSlot[i].heatRecord.contryId == -1)
			{
				this.playerSlotFxObj.transform.localPosition = this.recordSlot[i].transform.localPosition;
				this.playerSlotFxObj.SetActive(true);

				DCUtility.SoundPopAtOrigin("newRecord", false);
				break;
			}
		}
	}

	//====================================================
	int GetPlayerIndex(List<HeatRecord> heatRecord)
	{
		for (int i = 0; i < heatRecord.Count; ++i)
		{
			if( heatRecord[i].contryId == -1)
				return i;
		}
		return -1;
	}

	//====================================================
	void UpdateUI()
	{
		List<HeatRecord> list = trackHeatData.GetRankedListByPlayerOrder(heat + heatOffset, playCount);

		int playerIndex = GetPlayerIndex(list);		

		// When the player is at index 3 or lower, the first two slots show the leaders and the
		// third shows the player. For example, a player at index 5 gives slots list[0], list[1]
		// and then list[5]. Slots past the end of the list are cleared with null.
		int length = (playerIndex > 2) ? 2 : 3;
		for (int i = 0; i < length; ++i)
		{
			recordSlot[i].Init(heat + heatOffset, i < list.Count ? list[i] : null, 0);
		}
		if (playerIndex > 2)
		{
			recordSlot[2].Init(heat + heatOffset, list[playerIndex], 0);
		}
	}
}
