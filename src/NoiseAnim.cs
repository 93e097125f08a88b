/*
 * Each frame, stores the noise transform's local position, scaled by a curve over GameData.speed,
 * in a static vector that is read per axis.
 */
using UnityEngine;

public class NoiseAnim : MonoBehaviour {
	public Transform noise;
	public static Vector3 noiseVector;
	public AnimationCurve multiplier;

	public static Vector3 GetNoiseAnimScaled(float x, float y, float z){
		return new Vector3(noiseVector.x * x, noiseVector.y * y, noiseVector.z * z);
	}

	void Update () {
		noiseVector = noise.localPosition * multiplier.Evaluate(GameData.speed);
	}
}
