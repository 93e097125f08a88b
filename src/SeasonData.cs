/*
 * Serializable per-season progress: the playable stage limit, stage records, and per-phase times
 * and percents. SetPhaseTime writes the phase lists and fills skipped phases by interpolation.
 * CleanPhaseRecord pads all three lists to one length so that positions line up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SeasonData {
	public int playableStageMaxNum;
	public List<StageData> stageData;

	public List<float> bestPhaseTime;
	public List<float> lastPhaseTime;
	public List<float> phasePercent;
	public SeasonData(bool isPlayable = false){
		
		// -1 makes stage 0 fail PlayData.isPlayableStage, while 0 opens only the first stage.
		playableStageMaxNum = isPlayable ? 0 : -1;
		stageData = new List<StageData>();
		stageData.Add(new StageData());
	}
	
	public int GetAllMedalColor()
	{
		return (GetEachMedalColor(1) + GetEachMedalColor(2) + GetEachMedalColor(3));
	}
	public int GetAllPassedStage()
	{
		if (stageData==null) return 0;
		int result = 0;
		for (int i = 0; i<stageData.Count; i++) {
			// Counts any medal, bonus stages included, unlike GetEachMedalColor.
			if (stageData[i].medalColor>0)result++;
		}
		return result;
	}
	public int GetEachMedalColor(int medalColor)
	{
		if (stageData == null) return 0;
		
		int count = 0;
		
		for (int i = 0; i<stageData.Count; i++) {
			if (!StageData.IsBonusStage(i)) count += stageData[i].medalColor == medalColor ? 1 : 0;
		}
		
		return count;
	}
	public float GetLastPhaseTime(int phaseNum){
		// A phase that was never recorded reads as 0.
		if (lastPhaseTime == null || lastPhaseTime.Count <= phaseNum) return 0f;
		return lastPhaseTime[phaseNum];
	}
	public float GetBestPhaseTime(int phaseNum){
		if (bestPhaseTime == null || bestPhaseTime.Count <= phaseNum) return 0f;
		return bestPhaseTime[phaseNum];
	}
	//1 is updated last record. 2 is updated best record
	public int SetPhaseTime(int phaseNum, float time, float percent){
		if (bestPhaseTime == null) bestPhaseTime = new List<float>();
		if (lastPhaseTime == null) lastPhaseTime = new List<float>();
		if (phasePercent == null) phasePercent = new List<float>();

		bool lastUpdatedFlag = false;
		bool bestUpdatedFlag = false;

		//update last record
		if (lastPhaseTime.Count > phaseNum) {
			// A stored 0 counts as no record, so any time beats it.
			if (time < lastPhaseTime[phaseNum] || lastPhaseTime[phaseNum] == 0) {
				lastUpdatedFlag = true;
			}
			lastPhaseTime[phaseNum] = time;
			if (time < bestPhaseTime[phaseNum] || bestPhaseTime[phaseNum] == 0) {
				bestUpdatedFlag = true;
				bestPhaseTime[phaseNum] = time;
			}
		} else {
			// For a new phase, each gap up to phaseNum is filled in linear steps from the last
			// stored time. For example, last [10], phaseNum 3 and time 16 give emptyCount 3 and
			// append 12, 14 and 16 to both lists, and the call returns 0.
			int emptyCount = phaseNum - lastPhaseTime.Count + 1;
			float lastBestTime = (lastPhaseTime.Count == 0 ? 0 : lastPhaseTime[lastPhaseTime.Count-1]);
			for (int i = 1; i <= emptyCount; i++) {
				lastPhaseTime.Add(Mathf.Lerp(lastBestTime, time, i * 1f / emptyCount));
				bestPhaseTime.Add(Mathf.Lerp(lastBestTime, time, i * 1f / emptyCount));
			}
		}
		if (phasePercent.Count > phaseNum) {
			phasePercent[phaseNum] = percent;
		} else {
			int emptyCount = phaseNum - phasePercent.Count + 1;
			float lastBestPercent = (phasePercent.Count == 0 ? 0 : phasePercent[phasePercent.Count-1]);
			for (int i = 1; i <= emptyCount; i++) {
				phasePercent.Add(Mathf.Lerp(lastBestPercent, percent, i * 1f / emptyCount));
			}
		}

		// 2 outranks 1, so a call that improves both records reports only the best.
		if (bestUpdatedFlag) {
			return 2;
		} else if (lastUpdatedFlag) {
			return 1;
		} else {
			return 0;
		}
	}
	public void CleanPhaseRecord(){
		if (lastPhaseTime == null) lastPhaseTime = new List<float>();
		if (bestPhaseTime == null) bestPhaseTime = new List<float>();
		if (phasePercent == null) phasePercent = new List<float>();

		// Example: last [10,12], best [10] and percent [0.2,0.5,0.8] give finalCount 3, so last
		// gains 12 and best gains 10 and 10. Empty lists are padded with 0.
		int finalCount = Mathf.Max(Mathf.Max(lastPhaseTime.Count, bestPhaseTime.Count),phasePercent.Count);
		int emptyCount = finalCount - lastPhaseTime.Count;
		float lastBestTime = (lastPhaseTime.Count == 0 ? 0 : lastPhaseTime[lastPhaseTime.Count-1]);
		for (int i = 0; i < emptyCount; i++) {
			lastPhaseTime.Add(lastBestTime);
		}
		emptyCount = finalCount - bestPhaseTime.Count;
		lastBestTime = (bestPhaseTime.Count == 0 ? 0 : bestPhaseTime[bestPhaseTime.Count-1]);
		for (int i = 0; i < emptyCount; i++) {
			bestPhaseTime.Add(lastBestTime);
		}
		emptyCount = finalCount - phasePercent.Count;
		float lastBestPercent = (phasePercent.Count == 0 ? 0 : phasePercent[phasePercent.Count-1]);
		for (int i = 0; i < emptyCount; i++) {
			phasePercent.Add(lastBestPercent);
		}
	}
}
