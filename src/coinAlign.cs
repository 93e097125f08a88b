/*
 * Adds a random offset within plus or minus randRange to every child of target each time the
 * component is enabled, in the editor too. The offsets add up across enables rather than
 * resetting.
 */
using UnityEngine;

[ExecuteInEditMode]
public class coinAlign : MonoBehaviour {
	public Vector2 randRange;
	public Transform target;

	void OnEnable () {
		if (target == null)
			return;
		UpdateCoin();
	}

	void UpdateCoin () {
		for (int i = 0; i < target.childCount; i++) {
			target.GetChild(i).localPosition += new Vector3(Random.Range(-randRange.x, randRange.x), Random.Range(-randRange.y, randRange.y));
		}
	}
}
