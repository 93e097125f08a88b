/*
 * Animates a heat's records in starting order, one every 0.1 seconds, while feeding the running
 * count to the rank display. It pages through the slot array, clearing it whenever a new page
 * begins. In the pre-heat phase it lists from the first starter up to and including the player,
 * who gets a distinct style; otherwise it lists from the player to the end. When done it
 * highlights the player's row and, if an activator is set, raises isListEnd and sends the
 * activator "RankListingEnd".
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChampRecordDisplayByStartOrder : MonoBehaviour 
{
	/// <summary>
	/// Shared by every instance and reset on each enable, so other code can poll whether a listing
	/// has finished.
	/// </summary>
	public static bool isListEnd = false;

	public GameObject activator;

	public int heatOffset;
	public ChampionCupRecordUI[] recordSlot;
	public ChampRankDisplayByStartOrder rankDisaply;
	public bool isPreHeatPhase;

	int heat;
	int startCount;
	int endCount;

	TrackHeatData trackHeatData;

	public GameObject playerSlotFxObj;


	//====================================================
	void OnEnable()
	{
		ChampRecordDisplayByStartOrder.isListEnd = false;

		if (DataClass.Instance == null || !StartFlag.isStart)
			return;
		
		trackHeatData = GameData.currentTrackHeatData;
		trackHeatData.SortingListByStartingOrder( trackHeatData.heatCount + heatOffset);

		int startIndex = this.isPreHeatPhase ? 0 : trackHeatData.GetPlayerIndex();
		// Outside the pre-heat phase, a heatCount of 4 fixes the end at 20 records instead of the
		// full record count.
		int endIndex   = this.isPreHeatPhase ? trackHeatData.GetPlayerIndex() + 1 : (trackHeatData.heatCount == 4 ? 20 : trackHeatData.heatRecord.Count);

		if (this.playerSlotFxObj != null)
			this.playerSlotFxObj.SetActive(false);

		Init(trackHeatData.heatCount, startIndex, endIndex);
	}

	//====================================================
	public void Init(int heat, int startCount, int endCount)
	{
		this.heat = heat;
		this.startCount = startCount;
		this.endCount = endCount;

		this.rankDisaply.Init(heat, startCount);

		for (int i = 0; i < recordSlot.Length; ++i)
		{
			recordSlot[i].Init(this.heat + this.heatOffset, null, 0);
		}

		// Redraws the records already shown on the page that holds startCount. With 5 slots and
		// startCount 7, this puts records 5 and 6 into slots 0 and 1.
		int startValue = (this.startCount / recordSlot.Length) * recordSlot.Length;
		for (int i = startValue; i < this.startCount; ++i)
		{
			recordSlot[i % recordSlot.Length].Init(this.heat + this.heatOffset, trackHeatData.heatRecord[i], 1);
		}

		this.StartCoroutine( StartOrderAnim() );
	}

	//====================================================
	IEnumerator StartOrderAnim()
	{
		yield return new WaitForSeconds(0.3f);

		for (int i = this.startCount; i < this.endCount; ++i)
		{
			DCUtility.SoundPopAtOrigin("beep", false);
			if ((i % recordSlot.Length) == 0)
			{
				for (int j = 0; j < recordSlot.Length; ++j)
				{
					recordSlot[j].Init(this.heat + this.heatOffset, null, 0);
				}
			}

			// Re-sorts by starting order whenever the shared heat data no longer holds that sort
			// for this heat, so index i keeps meaning the i-th starter.
			if (trackHeatData.sortType != 1 || trackHeatData.sortByPlayerOrderInHeat != this.heat + this.heatOffset)
			{
				trackHeatData.SortingListByStartingOrder(this.heat + this.heatOffset);
			}

			if (trackHeatData.heatRecord[i].contryId == -1 && this.isPreHeatPhase)
			{
				this.recordSlot[i % recordSlot.Length].Init(this.heat + this.heatOffset, trackHeatData.heatRecord[i], 2);
			}
			else
			{
				recordSlot[i % recordSlot.Length].Init(this.heat + this.heatOffset, trackHeatData.heatRecord[i], 1);
				this.rankDisaply.Init(this.heat, i+1);
			}

			yield return new WaitForSeconds(0.1f);
		}

		if (this.playerSlotFxObj != null)
		{
			for (int i = 0; i < this.recordSlot.Length; ++i)
			{
				if (this.recordSlot[i].heatRecord != null && this.recordSlot[i].heatRecord.contryId == -1)
				{
					this.playerSlotFxObj.transform.localPosition = this.recordSlot[i].transform.localPosition;
					this.playerSlotFxObj.SetActive(true);

					DCUtility.soundPopAtOrigin("newRecord", false);
					break;
				}
			}
		}

		this.rankDisaply.SetPlayerSlotEffect();

		if (this.activator != null)
		{
			yield return new WaitForSeconds(0.3f);
			ChampRecordDisplayByStartOrder.isListEnd = true;
			this.activator.SendMessage("RankListingEnd");
		}
	}
}
