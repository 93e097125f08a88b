/*
 * Turns off the renderer of each child of an anchor that lies farther than activeRange from the
 * camera anchor, and turns it back on once in range, checked every frame. Awake caches the
 * children and their renderers. The static Instance exposes SetCamAnchor so the camera can be
 * swapped. Update skips while no anchor is set or the anchor's object is inactive.
 */
using UnityEngine;

public class VisibleInCamDist : MonoBehaviour
{
	public static VisibleInCamDist Instance;
	public Transform camAnchor;
	private GameObject camObj;
	public Transform objAnchor;
	public float activeRange;
	private Transform[] 	treeTransform;
	private Renderer[] 	treeRenderer;

	void Awake() {
		Instance = this;
		if (objAnchor == null) {
			objAnchor = transform;
		}
		treeTransform = new Transform[objAnchor.childCount];
		treeRenderer = new Renderer[objAnchor.childCount];
		for (int i = 0 ; i < objAnchor.childCount ; i ++) {
			treeTransform[i] = objAnchor.GetChild(i);
			treeRenderer[i] = treeTransform[i].GetComponent<Renderer>();
		}
		if (camAnchor != null) {
			camObj = camAnchor.gameObject;
		}
	}
	public void SetCamAnchor(Transform cam) {
        camAnchor = cam;
		camObj = camAnchor.gameObject;
	}
	void Update () {
		if (camAnchor == null || !camObj.activeInHierarchy) {
			return;
		}
		for (int i = 0 ; i < objAnchor.childCount ; i ++) {
			// An activeRange of zero or less turns culling off and keeps every renderer on; with a
			// range of 50, a child 60 units away is hidden.
			if (activeRange > 0 && Vector3.Distance(treeTransform[i].position, camAnchor.position) > activeRange) {
				// The enabled flag is written only when it actually changes.
				if (treeRenderer[i].enabled) {
					treeRenderer[i].enabled = false;
				}
			}
			else {
				if (!treeRenderer[i].enabled) {
					treeRenderer[i].enabled = true;
				}
			}
		}
	}
}
