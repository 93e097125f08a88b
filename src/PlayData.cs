/*
 * Serializable progress record holding per-season data, totals and the highest playable season; it
 * starts with one playable season.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayData {
	public int lastPlaySeasonNum;
	public int lastPlayStageNum;
	public int playableSeasonMaxNum;
	public List<SeasonData> seasonData;
	public int totalScore;
	public float maxSpeed;
	
	public PlayData(){
		
		lastPlayStageNum = 0;
		lastPlaySeasonNum = 0;
		playableSeasonMaxNum = 0;
		totalScore = 0;
		maxSpeed = 0f;
		
		seasonData = new List<SeasonData>();
		seasonData.Add(new SeasonData(true));
		
	}
	
	public bool isPlayableStage(int seasonNum, int stageNum)
	{
		if (seasonNum<0 || seasonNum>=seasonData.Count) return false;
		
		// A season built as not playable has playableStageMaxNum -1, so even stage 0 fails here;
		// with a max of 2, stages 0 to 2 pass.
		if (stageNum > seasonData[seasonNum].playableStageMaxNum) return false;
		
		return true;
	}
	
	public StageData GetStageData (int seasonNum, int stageNum) 
	{
		
		if (!isPlayableStage(seasonNum, stageNum)) return null;
		
		return seasonData[seasonNum].stageData[stageNum];

	}
	
	/// <summary>
	/// Called wherever a track is opened, so playableSeasonMaxNum holds the highest open track.
	/// </summary>
	public void RaisePlayableSeasonMaxNum(int seasonNum)
	{
		// Only ever raises the value: a lower season number leaves it unchanged.
		playableSeasonMaxNum = Mathf.Max(playableSeasonMaxNum, seasonNum);
	}
	
	public int GetEachMedalColor(int medalColor)
	{
		if (seasonData == null) return 0;
		
		int count = 0;
		
		for (int i = 0; i<seasonData.Count; i++) {
			// Sums the per-season counts, which skip bonus stages.
			count += seasonData[i].GetEachMedalColor(medalColor);
		}
		
		return count;
	}
	
}
