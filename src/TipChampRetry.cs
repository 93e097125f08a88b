/*
 * Moves tipObj to the local position of the pos entry picked by index.
 */
using UnityEngine;

public class TipChampRetry : MonoBehaviour {
	public Transform[] pos;
	public Transform tipObj;

	public void SetPos(int num){
		tipObj.localPosition = pos [num].localPosition;
	}
}
