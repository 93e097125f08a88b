/*
 * Each frame sets the particle emission rate to the wind curve sampled at the current speed.
 */
using UnityEngine;

public class WindPtc : MonoBehaviour {
	public AnimationCurve windCurve;
	public ParticleSystem ptc;
	ParticleSystem.EmissionModule emit;
	
	void Awake () {
		emit = ptc.emission;
	}
	
	void Update () {
		emit.rate = windCurve.Evaluate (GameData.speed);
	}
}
