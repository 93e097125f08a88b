/*
 * Drives the emission rate and start size of the particle systems in ptcSystem from the sled
 * values in GameData. Awake caches each system's emission module and measures how long the forced
 * animation lasts. ForcedPtcPop starts a timed override, and while it runs Update plays the two
 * curves instead. Otherwise, when every enabled constraint is past its start threshold, the
 * average normalized position between start and end sets the size and a target rate. The applied
 * rate then eases toward that target at the enter speed, or toward zero at the exit speed.
 */
using UnityEngine;

public class SledParticleControl : MonoBehaviour {
	public bool useSpeedConstrain;
	public float startSpeed;
	public float endSpeed;
	public bool useAngleConstrain;
	public float startAngle;
	public float endAngle;
	public bool useAccConstrain;
	public float startAcc;
	public float endAcc;

	public float startSize;
	public float endSize;
	public float startEmitNum;
	public float endEmitNum;
	public ParticleSystem[] ptcSystem;
	/// <summary>
	/// One emission module per ptcSystem entry, in the same order; these are filled in Awake.
	/// </summary>
	ParticleSystem.EmissionModule[] ptcEmit;
	float emitNumTarget;
	float emitNumLerp;
	public AnimationCurve forcedEmitAnim;
	public AnimationCurve forcedEmitScaleAnim;
	float forcedAnimLength;
	float forcedAnimStartTime;

	public float enterLerpSpeed = 20;
	public float exitLerpSpeed = 10;
	float lerpSpeed = 20;

	// Use this for initialization
	void Awake () {
		ptcEmit = new ParticleSystem.EmissionModule[ptcSystem.Length];
		for (int i=0;i<ptcSystem.Length;++i){
			ptcEmit[i] = ptcSystem[i].emission;
		}


		// The override ends at the later last key of the two curves; for example, keys ending at
		// 0.5 and 0.8 give 0.8 seconds.
		forcedAnimLength = (forcedEmitAnim.length>0)?Mathf.Max(forcedEmitAnim[forcedEmitAnim.length-1].time, forcedEmitScaleAnim[forcedEmitScaleAnim.length-1].time):0;
		// A value of -1 means no override is running; Update tests for a value above 0.
		forcedAnimStartTime = -1;
	}
	
	public void ForcedPtcPop(){
		forcedAnimStartTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
		if (forcedAnimStartTime>0) {
			if (Time.time>forcedAnimStartTime+forcedAnimLength){
				forcedAnimStartTime = -1;
			}else{
				for (int i=0;i<ptcSystem.Length;++i){
					// Both curves are sampled by the seconds elapsed since ForcedPtcPop.
					ptcEmit[i].rate = forcedEmitAnim.Evaluate(Time.time-forcedAnimStartTime);
					ptcSystem[i].startSize = forcedEmitScaleAnim.Evaluate(Time.time-forcedAnimStartTime);
				}
			}
			// Returning here skips the easing below, so emitNumLerp keeps its value through the
			// override.
			return;
		}else if (
			(!useSpeedConstrain || (startSpeed>endSpeed && GameData.speed<=startSpeed) || (startSpeed<=endSpeed && GameData.speed>=startSpeed)) &&
			(!useAngleConstrain || (startAngle>endAngle && GameData.sledAngle<=startAngle) || (startAngle<=endAngle && GameData.sledAngle>=startAngle)) &&
			(!useAccConstrain || (startAcc>endAcc && GameData.accelerationForCam<=startAcc) || (startAcc<=endAcc && GameData.accelerationForCam>=startAcc))
		){
			// InverseLerp clamps its result to 0..1, so values beyond end count as 1.
			float valueSpeed = Mathf.InverseLerp(startSpeed, endSpeed, GameData.speed);
			float valueAngle = Mathf.InverseLerp(startAngle, endAngle, GameData.sledAngle);
			float valueAcc = Mathf.InverseLerp(startAcc, endAcc, GameData.accelerationForCam);

			// With no constraint enabled this is zero, so the value stays 0 and the start size and
			// emission are used.
			int totalNum = (useSpeedConstrain?1:0)+(useAngleConstrain?1:0)+(useAccConstrain?1:0);
			// With speed at 0.5 and angle at 1 both enabled, value is 0.75.
			float value = ((useSpeedConstrain?valueSpeed:0)+(useAngleConstrain?valueAngle:0)+(useAccConstrain?valueAcc:0))/Mathf.Max(1,totalNum);

			// The cast truncates; for example, Lerp(0, 25, 0.75) is 18.75, which becomes 18.
			emitNumTarget = (int)Mathf.Lerp(startEmitNum, endEmitNum, value);
			lerpSpeed = enterLerpSpeed;
			for (int i=0;i<ptcSystem.Length;++i){
				ptcSystem[i].startSize = Mathf.Lerp(startSize, endSize, value);
			}
		}else{
			emitNumTarget = 0;
			lerpSpeed = exitLerpSpeed;
		}

		// With deltaTime 0.02 and lerpSpeed 20, the rate closes 40% of the gap each frame; Lerp
		// clamps the factor at 1.
		emitNumLerp = Mathf.Lerp(emitNumLerp, emitNumTarget, Time.deltaTime*lerpSpeed);

		for (int i=0;i<ptcSystem.Length;++i){
			ptcEmit[i].rate = (int)emitNumLerp;
		}
	}

}
