/*
 * A two-page tip for the wall indicator. Page 0 points the arrow at the normal area, and page 1
 * points it at the warning area; each page selects its own help tab. The second Next call releases
 * the object. Start gives it the WallIndicatorUI's sibling index.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipWallIndicator : MonoBehaviour {

	public RectTransform areaPointArrow;
	public DCTab helpTab;


	private int tipCount;

	private Vector3 normalAreaPos;
	private Vector3 warningAreaPos;

	void Start () {
		Transform otherObj = GameObject.FindObjectOfType<WallIndicatorUI> ().transform;
		transform.SetSiblingIndex (otherObj.GetSiblingIndex ());
	}


	public void Init(Vector3 _normalAreaPos, Vector3 _warnAreaPos){
		tipCount = 0;

		normalAreaPos = _normalAreaPos;
		warningAreaPos = _warnAreaPos;

		UpdateUI ();
	}

	private void UpdateUI(){
		Vector3 targetPos = Vector3.zero;
		// tipCount 0 is the first page; any positive count is the warning page.
		if (tipCount == 0) {
			helpTab.TabSelect (0);

			targetPos = normalAreaPos;
		} else if (tipCount > 0) {
			helpTab.TabSelect (1);

			targetPos = warningAreaPos;
		}
			
		areaPointArrow.gameObject.SetActive (true);

		//pos-based
		Vector3 dir = (Vector2)targetPos - (Vector2)areaPointArrow.position;
		// Length is the 2D world distance times 75 and the angle comes from atan2 of the offset,
		// so the arrow's x axis faces the target.
		areaPointArrow.sizeDelta = new Vector2 (dir.magnitude * 75, areaPointArrow.sizeDelta.y);
		float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;
		areaPointArrow.rotation = Quaternion.Euler (0, 0, angle);
	}

	public void ButtonAct_Next(){
		tipCount++;

		// Only the first Next turns the page; the second one releases the object.
		if (tipCount < 2) {
			UpdateUI ();
		} else {
			GameObjectProvider.Instance.KillObject (gameObject);
		}
	}
}
