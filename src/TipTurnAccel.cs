/*
 * A tip overlay for turn acceleration. Start gives it the TurnAccelIndicator's sibling index. Init
 * places a glow at the given position and stretches an arrow toward a point 0.7 units below it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipTurnAccel : MonoBehaviour {

	public RectTransform areaPointArrow;
	public Transform glowTrans;

	private Vector3 pos;

	void Start () {
		Transform otherObj = GameObject.FindObjectOfType<TurnAccelIndicator> ().transform;
		transform.SetSiblingIndex (otherObj.GetSiblingIndex ());
	}

	public void Init(Vector3 _pos){
		pos = _pos;

		UpdateUI ();
	}

	private void UpdateUI(){
		Vector3 warningAreaPos = pos + new Vector3 (0, -0.7f, 0);
		glowTrans.position = pos;

		areaPointArrow.gameObject.SetActive (true);

		//pos-based
		Vector3 dir = (Vector2)warningAreaPos - (Vector2)areaPointArrow.position;
		// Width is the 2D world distance times 75, so a 2-unit gap gives a 150-wide arrow, and the
		// atan2 angle turns its x axis toward the target.
		areaPointArrow.sizeDelta = new Vector2 (dir.magnitude * 75, areaPointArrow.sizeDelta.y);
		float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;
		areaPointArrow.rotation = Quaternion.Euler (0, 0, angle);

	}
}
