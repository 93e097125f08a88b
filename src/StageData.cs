/*
 * A serializable record for one stage that holds its medal, its times and three per-phase lists:
 * last time, best time and percent. The getters return 0 for phases not yet stored. SetPhaseTime
 * records a result, fills any skipped phases by interpolation and reports how the result ranks.
 * CleanPhaseRecord pads the lists to one length.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StageData{
	public int medalColor;

	public float bestTime;
	public float lastTime;
	public List<float> bestPhaseTime;
	public List<float> lastPhaseTime;
	public List<float> phasePercent;

	public static bool IsBonusStage(int stageNum){
		// Stage numbers 3, 7, 11 and so on are bonus stages.
		return (stageNum+1)%4==0;
	}

	public float GetLastPhaseTime(int phaseNum){
		// A phase with no list entry reads as 0, the same value SetPhaseTime treats as having no
		// record.
		if (lastPhaseTime==null || lastPhaseTime.Count<=phaseNum){
			return 0;
		}else{
			return lastPhaseTime[phaseNum];
		}
	}

	public float GetBestPhaseTime(int phaseNum){
		if (bestPhaseTime==null || bestPhaseTime.Count<=phaseNum){
			return 0;
		}else{
			return bestPhaseTime[phaseNum];
		}
	}

	/// <summary>
	/// Returns 2 for a new best time, 1 for a time faster than the last one, and 0 otherwise.
	/// </summary>
	public int SetPhaseTime(int phaseNum, float time, float percent){
		if (bestPhaseTime==null)
			bestPhaseTime = new List<float>();
		if (lastPhaseTime==null)
			lastPhaseTime = new List<float>();
		if (phasePercent==null)
			phasePercent = new List<float>();
		
		bool newTime = false;
		bool bestTime = false;

		if (lastPhaseTime.Count>phaseNum){
			// A stored 0 counts as empty, so any time beats it.
			if (time<lastPhaseTime[phaseNum] || lastPhaseTime[phaseNum]==0){
				newTime = true;
			}
			lastPhaseTime[phaseNum] = time;

			// Indexing here relies on bestPhaseTime being at least as long as lastPhaseTime.
			if (time<bestPhaseTime[phaseNum] || bestPhaseTime[phaseNum]==0){
				bestTime = true;
				bestPhaseTime[phaseNum] = time;
			}
		}else{
			// With [10, 20] stored, phaseNum 4 and time 50, three entries 30, 40 and 50 are added.
			// Both flags stay false, so the method returns 0.
			int addPhaseNum = phaseNum-lastPhaseTime.Count+1;
			float startTime = lastPhaseTime.Count==0?0:lastPhaseTime[lastPhaseTime.Count-1];

			for (int i=1;i<=addPhaseNum;++i){
				lastPhaseTime.Add(Mathf.Lerp(startTime, time, (float)i/addPhaseNum));
				bestPhaseTime.Add(Mathf.Lerp(startTime, time, (float)i/addPhaseNum));
			}
		}

		// The percent list is grown on its own because its length can differ from the time lists.
		if (phasePercent.Count>phaseNum){
			phasePercent[phaseNum]=percent;
		}else{
			int addPhaseNum = phaseNum-phasePercent.Count+1;
			float startPercent = phasePercent.Count==0?0:phasePercent[phasePercent.Count-1];
			
			for (int i=1;i<=addPhaseNum;++i){
				phasePercent.Add(Mathf.Lerp(startPercent, percent, (float)i/addPhaseNum));
			}
		}

		if (bestTime)
			return 2;
		else if (newTime)
			return 1;
		else
			return 0;
	}

	public void CleanPhaseRecord(){
		if (lastPhaseTime==null)
			lastPhaseTime = new List<float>();
		if (bestPhaseTime==null)
			bestPhaseTime = new List<float>();
		if (phasePercent==null)
			phasePercent = new List<float>();

		// If the lists hold 2, 3 and 1 entries, each is padded to 3 with its own last value, or
		// with 0 if it is empty.
		int maxNum = Mathf.Max(Mathf.Max(lastPhaseTime.Count, bestPhaseTime.Count), phasePercent.Count);
		int lackNum = maxNum-lastPhaseTime.Count;
		float lackNumValue = lastPhaseTime.Count==0?0:lastPhaseTime[lastPhaseTime.Count-1];

		for (int i=0;i<lackNum;i++){
			lastPhaseTime.Add(lackNumValue);
		}

		lackNum = maxNum-bestPhaseTime.Count;
		lackNumValue = bestPhaseTime.Count==0?0:bestPhaseTime[bestPhaseTime.Count-1];
		for (int i=0;i<lackNum;i++){
			bestPhaseTime.Add(lackNumValue);
		}

		lackNum = maxNum-phasePercent.Count;
		lackNumValue = phasePercent.Count==0?0:phasePercent[phasePercent.Count-1];
		for (int i=0;i<lackNum;i++){
			phasePercent.Add(lackNumValue);
		}
	}
}
