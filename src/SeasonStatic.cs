/*
 * Per-season configuration kept on scene objects. Each object registers by its name in a static
 * dictionary on Awake and then switches itself off. MakeList must run afterwards to build the
 * name-sorted per-mode lists that GetSeasonStatic returns. Instances derive medal target times,
 * rival times, idle-run curves and rewards from their settings.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class SeasonStatic : MonoBehaviour {
	public static Dictionary<string , SeasonStatic> dict;
	public static List<SeasonStatic> list;
	public static List<SeasonStatic> listBobsleigh;
	public static List<SeasonStatic> listLuge;
	public static List<SeasonStatic> listSkeleton;
	public float recordBegin; // 每個Season之中各時間點的基礎秒數
	public float recordEnd; // 同上，但代表season的終點相對時間
	public int difficultNum; // 定義該season的難度係數，用於計算每一次Stage的通關時間
	public DCGameMode gameMode; // 滑行模式
	public Sprite showcaseSprite; // showcase圖片的sprite物件
	public string fieldName; // 決定地區名稱
	public string fieldSceneName; // 決定場景名稱
	public int maxStage; // Season共幾個Stage
	public int[] coinPerMedal; // 銅銀金獎牌各獲得多少金幣
	public int[] expPerMedal; // 銅銀金獎牌各獲得多少經驗值
	public int[] scorePerMedal; // 銅銀金獎牌各獲得多少Competition Score
	public int firstGoldBucksReward;// 首次金牌獎勵的bucks
	public ChampionCupReward championCupReward; // 冠軍盃獎勵列表
	public int championCupClearPoint; // 冠軍盃過關積分
	public DCCost unlockCost; // 解鎖此season要價多少
	public float[] cornerTimeRatio; // 各轉角點在遊走時間上的相對位置（0～1）
	public float[] cornerPercent;// 各轉角點在路徑上的進度（0～1）
	public class ChampionCupReward {
		public DCCost[] heatReward;
		public DCCost[] finalReward;
		public ChampionCupReward () {

		}

		/// <summary>
		/// Heats 0 to 2 pay heatReward[0], [1] and [2] for ranks 0–9, 10–19 and 20–29. Heat 3 pays
		/// finalReward[rank] for ranks 0–2, [3] for ranks 3–9 and [4] for ranks 10–19. Everything
		/// else gets a free zero cost.
		/// </summary>
		public DCCost GetReward (int heatNum, int rank) {
			if (heatNum < 3) {
				if (rank < 10) {
					return heatReward[0];
				} else if (rank < 20) {
					return heatReward[1];
				} else if (rank < 30) {
					return heatReward[2];
				}
			} else if (heatNum == 3) {
				if (rank < 3) {
					return finalReward[rank];
				} else if (rank < 10) {
					return finalReward[3];
				} else if (rank < 20) {
					return finalReward[4];
				}
			}
			return new DCCost(DCCostType.free, 0);
		}
	}

	public void Awake() {
		// Registers only when StartFlag.isStart is set; on duplicate names the first object is
		// kept.
		if (!StartFlag.isStart) return;
		if (dict==null) {
			dict = new Dictionary<string ,SeasonStatic>();
		}
		
		if (!dict.ContainsKey(gameObject.name)){
			dict.Add(gameObject.name,this);
		}
		
	}
	void OnEnable () {
		// Turns the object off as soon as it is enabled; Awake has already registered it by then.
		gameObject.SetActive(false);
	}
  
	public float GetPassRecord(int stageNum, int medalColor) { // medalColor：0 銅獎牌 1 銀獎牌 2 金獎牌
		// Example: recordBegin 60, recordEnd 150, difficultNum 0, maxStage 10, stageNum 9 and
		// medalColor 0 give progress 1 and bounds 62 and 70. The result is 70 plus 2*6.5*0.5,
		// which is 76.5, floored to two decimals. Lower medal colors add more seconds.
		float linearProgress = (stageNum*1f)/(maxStage-1);
		float recordBeginIni = Mathf.Lerp(recordBegin, recordEnd, difficultNum/9f) + 2f;
		float recordEndIni = Mathf.Lerp(recordBegin, recordEnd, (difficultNum+1)/9f);
		float result = Mathf.Lerp(recordBeginIni, recordEndIni, linearProgress); 
		if (difficultNum == 0) {
			result += (2 - medalColor) * 6.5f * Mathf.Lerp(1f, 0.5f, linearProgress);
		} else {
			result += (2 - medalColor) * 1.5f * Mathf.Lerp(1f, 0.5f, linearProgress);
		}
		return(Mathf.Floor(result * 100) / 100);
	}
	public float GetChampCupStdSpeedOfRival (int totalChampPoint, int rank) {
		// Uses the same bounds as GetPassRecord, but progress is championship points over
		// championCupClearPoint (clamped by Lerp). Each rank position adds 0.2 seconds.
		float progress = totalChampPoint * 1f / championCupClearPoint;
		float recordBeginIni = Mathf.Lerp(recordBegin, recordEnd, difficultNum/9f) + 2f;
		float recordEndIni = Mathf.Lerp(recordBegin, recordEnd, (difficultNum+1)/9f);
		float result = Mathf.Lerp(recordBeginIni, recordEndIni, progress);
		result += rank * 0.2f;
		return Mathf.Floor(result * 100f) / 100f;
	}

	public static List<SeasonStatic> GetSeasonStatic (DCGameMode gameMode) {
		if (gameMode == DCGameMode.Bobsleigh) {
			return listBobsleigh;
		} else if (gameMode == DCGameMode.Luge){
			return listLuge;
		} else if (gameMode == DCGameMode.Skeleton){
			return listSkeleton;
		}
		return null;
	}
	public int GetChampionCupRewardExp (int rank) {
		// Ranks 1, 2 and 3 take expPerMedal entries 2, 1 and 0; rank 0 or below also counts as
		// first.
		if (rank <= 1) return expPerMedal[2];
		else if (rank <= 2) return expPerMedal[1];
		else if (rank <= 3) return expPerMedal[0];
		else return 0;
	}
	
	public static void MakeList(){
		if (dict!=null) {
			// Each list is ordered by object name. A mode list stays null until this runs, and
			// GetSeasonStatic returns null for other modes.
			list = dict.OrderBy(kp => kp.Key).Select(kp => kp.Value).ToList();
			listBobsleigh = dict.OrderBy(pair => pair.Key).Where(pair => pair.Value.gameMode == DCGameMode.Bobsleigh).Select(kp => kp.Value).ToList();
			listLuge = dict.OrderBy(pair => pair.Key).Where(pair => pair.Value.gameMode == DCGameMode.Luge).Select(kp => kp.Value).ToList();
			listSkeleton = dict.OrderBy(pair => pair.Key).Where(pair => pair.Value.gameMode == DCGameMode.Skeleton).Select(kp => kp.Value).ToList();
		}
	}
	public AnimationCurve GetIdleRunCurve () {
		AnimationCurve result = new AnimationCurve();// 實體化一個AnimationCurve物件
		if (cornerPercent.Length == 0) {// 路徑轉角處個數等於零
			result.AddKey(0f, 0f);// 加入第一個鍵（時間索引）
		} else {
			result.AddKey(0f, cornerPercent[0] - 0.0126f); // 是AnimationCurve動畫曲線圖的參考點，數量與路徑轉折處相同
		}
		for (int i = 0; i < cornerTimeRatio.Length; i++) {// 從0跑到轉角處個數（陣列cornerTimeRatio的相對位置）
			// Time ratios past the end of cornerPercent map to full progress 1.
			if (i >= cornerPercent.Length) { // 路徑轉角處剛好超過
				result.AddKey(cornerTimeRatio[i], 1f);
			} else {
				result.AddKey(cornerTimeRatio[i], cornerPercent[i]);
			}
		}
		return (result);// 回傳result給呼叫方
	}
}
