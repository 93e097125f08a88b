using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-race controller. The scene's FSM (fsm) runs the race; this class keeps the run state
/// (announced through OnRunStateChange), feeds the start push into the player's PathMoveControl,
/// ends the push at TrackSpecControl.trackOnPtg ("RUN") and the race at trackEndPtg ("GOAL"), and
/// handles the corner splits, the corner accel, the bonus coins and blocks and the VS goals.
/// </summary>
public class SubGameControl : MonoBehaviour
{
	public static SubGameControl Instance;

	public enum RunState
	{
		Ready,
		Push,
		Run,
		Goal
	}

	public PlayMakerFSM fsm;

	public DCAction<RunState> OnRunStateChange;

	public SledGodModAnimation sledGodModAnimation;

	/// <summary>
	/// Acceleration added when a corner ends with the turn gauge full.
	/// </summary>
	public float curveAccel = 2f;

	private RunState state = RunState.Ready;

	private float godModeEndTime;

	private float curveSteerTime;

	public RunState runState
	{
		get
		{
			return state;
		}
	}

	private void Awake()
	{
		Instance = this;
	}

	private void SetRunState(RunState newState)
	{
		state = newState;
		OnRunStateChange.doAction(state);
	}

	/// <summary>
	/// Called by the FSM when the push starts (together with PathMoveControl.GameGo and
	/// VSControl.GameGo); the race clock starts here.
	/// </summary>
	public void GameGo()
	{
		GameData.startTime = Time.time;
		curveSteerTime = 0f;
		godModeEndTime = 0f;
		PathMoveControl.Instance.maxSpeed = PushMaxSpeed();
		SetRunState(RunState.Push);
	}

	private void Update()
	{
		if (PathMoveControl.Instance == null || TrackSpecControl.Instance == null)
			return;

		float percentage = PathMoveControl.Instance.percentage;

		switch (state)
		{
			case RunState.Push:
				if (percentage >= TrackSpecControl.Instance.trackOnPtg)
				{
					SetRunState(RunState.Run);
					fsm.SendEvent("RUN");
				}
				break;

			case RunState.Run:
				// Mirrors the turn gauge: it fills at 5 per second while steering to the corner's
				// side inside the area, and empties when the steering stops.
				if (GameData.destinationPoint > 0)
				{
					if ((GameData.trackState == 1 && GameData.controlAxis > 0) || (GameData.trackState != 1 && GameData.controlAxis < 0))
						curveSteerTime += Time.deltaTime;
					else
						curveSteerTime = 0f;
				}

				if (percentage >= TrackSpecControl.Instance.trackEndPtg)
				{
					PlayerGoal();
				}
				break;
		}
	}

	private void PlayerGoal()
	{
		GameData.endTime = Time.time;
		SetRunState(RunState.Goal);

		if (GameData.selectedGameType == DCGameType.VS && VSControl.Instance != null && !PathMoveControl.Instance.isBonusMode)
		{
			VSControl.Instance.GameGoal(4, GameData.GetGameRecord());
			// Slot 4 is the player; its place in the final ranking is its rank.
			VSControl.Instance.playerRank = VSControl.Instance.rankID.IndexOf(4) + 1;
		}

		fsm.SendEvent("GOAL");
	}

	private float PushMaxSpeed()
	{
		return GameData.IsAutoPushMode ? AppData.Instance.startPushAutoMaxSpeed : AppData.Instance.startPushMaxSpeed;
	}

	/// <summary>
	/// The equipped sled's start speed stat, used as the push acceleration.
	/// </summary>
	private float StartSpeed()
	{
		return AppData.Instance.GetStartSpeed(DataClass.Instance.userData.GetEquipmentOfGameMode(GameData.selectedGameMode).startSpeedValue);
	}

	/// <summary>
	/// force is the timing grade of a footstep push (0 is the weakest); -1 is a miss and brakes.
	/// </summary>
	public void PushAction(int force)
	{
		if (state != RunState.Push)
			return;

		PathMoveControl.Instance.maxSpeed = PushMaxSpeed();
		PathMoveControl.Instance.SetAcceleration(force < 0 ? -StartSpeed() * 0.5f : StartSpeed() * (force + 1) * 0.5f);
	}

	/// <summary>
	/// accPercent is the push gauge, 0 to 1.
	/// </summary>
	public void PushHotSetAcc(float accPercent)
	{
		if (state != RunState.Push)
			return;

		PathMoveControl.Instance.maxSpeed = PushMaxSpeed();
		PathMoveControl.Instance.SetAcceleration(accPercent * StartSpeed());
	}

	/// <summary>
	/// The bonus game's automatic push; acc is the acceleration itself (0 to 3).
	/// </summary>
	public void PushBonusSetAcc(float acc)
	{
		if (state != RunState.Push)
			return;

		PathMoveControl.Instance.maxSpeed = AppData.Instance.startPushAutoMaxSpeed;
		PathMoveControl.Instance.SetAcceleration(acc);
	}

	public void BGTrackLoaded()
	{
		fsm.SendEvent("BG_LOADED");
	}

	/// <summary>
	/// A rival's goal; its time is measured from the same start as the player's.
	/// </summary>
	public void VSPlayerGameGoal(int id)
	{
		VSControl.Instance.GameGoal(id, GameData.GetVSGameRecord(Time.time));
	}

	public void SledHitCoin(GameObject coin)
	{
		if (state == RunState.Goal)
			return;

		GameData.BonusCoin++;
		DCUtility.soundPopAtOrigin("coin");
		coin.SetActive(false);
	}

	/// <summary>
	/// Each block takes a heart, then blocks are ignored for DCConst.blockHitGodTime while the sled
	/// blinks. The last heart ends the bonus game.
	/// </summary>
	public void SledHitBlock(GameObject block)
	{
		if (state == RunState.Goal || Time.time < godModeEndTime)
			return;

		godModeEndTime = Time.time + DCConst.blockHitGodTime;
		GameData.BonusHeart--;
		DCUtility.soundPopAtOrigin("collision1");

		if (sledGodModAnimation != null)
			sledGodModAnimation.StartAnim();

		if (GameData.BonusHeart <= 0)
			PlayerGoal();
	}

	/// <summary>
	/// Called when a corner ends (PreliminaryInspection.EndPoint). A full turn gauge (0.2 s of
	/// steering to the corner's side) gives the corner accel; the gauge is then hidden.
	/// </summary>
	public void CheckCurveAccelSuccess()
	{
		if (curveSteerTime * 5f >= 1f)
		{
			PathMoveControl.Instance.acceleration += curveAccel;
			GameData.accelerationForCam += curveAccel;

			if (TurnAccelIndicator.Instance != null)
				TurnAccelIndicator.Instance.PopFx();
		}

		curveSteerTime = 0f;
		GameData.destinationPoint = -1f;
	}

	/// <summary>
	/// Leaving before the race starts gives back every boost level bought for this race.
	/// </summary>
	public void ReturnBoostCost()
	{
		if (GameData.boostLevel == null)
			return;

		UserData userData = DataClass.Instance.userData;
		foreach (KeyValuePair<string, int> boost in GameData.boostLevel)
		{
			for (int i = 0; i < boost.Value; i++)
			{
				userData.AddCost(BoostStatic.dict[boost.Key].boostCost[i]);
			}
		}

		GameData.ResetBoostLevel();
	}

	/// <summary>
	/// Single race split: kept in the stage's and the track's records, shown against the stage's
	/// best.
	/// </summary>
	public void PlayerPassPhaseTrigger()
	{
		if (PathMoveControl.Instance.isBonusMode)
			return;

		float time = Time.time - GameData.startTime;
		float percent = PathMoveControl.Instance.percentage;
		StageData stageData = GameData.GetCurrentStageData();
		float best = stageData.GetBestPhaseTime(GameData.currentPhaseNum);

		int grade = stageData.SetPhaseTime(GameData.currentPhaseNum, time, percent);
		GameData.GetCurrentSeasonData().SetPhaseTime(GameData.currentPhaseNum, time, percent);

		PrefabProvider.Instance.InstancePrefab("phaseTime", null, "UIAnchor").GetComponent<PhaseTimeUI>().Init(grade, time, best == 0 ? 0 : time - best);
		GameData.currentPhaseNum++;
	}

	public void PlayerPassPhaseTriggerVS()
	{
		PassPhaseOfTrack();
	}

	public void PlayerPassPhaseTriggerChamp()
	{
		PassPhaseOfTrack();
	}

	/// <summary>
	/// VS and champion cup splits: kept in the track's record and shown against its best; the VS
	/// panel has two grades, new record or not.
	/// </summary>
	private void PassPhaseOfTrack()
	{
		float time = Time.time - GameData.startTime;
		SeasonData seasonData = GameData.GetCurrentSeasonData();
		float best = seasonData.GetBestPhaseTime(GameData.currentPhaseNum);

		int grade = seasonData.SetPhaseTime(GameData.currentPhaseNum, time, PathMoveControl.Instance.percentage);

		PrefabProvider.Instance.InstancePrefab("phaseTimeVS", null, "UIAnchor").GetComponent<PhaseTimeVSUI>().Init(Mathf.Min(grade, 1), time, best == 0 ? 0 : time - best);
		GameData.currentPhaseNum++;
	}
}
