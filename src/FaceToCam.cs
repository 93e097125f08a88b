/*
 * Turns each visible child of an anchor so it faces the camera anchor around the vertical axis.
 * Awake caches the child transforms and renderers once. The static Instance lets CamFocus swap the
 * camera anchor at runtime. Update does nothing while no anchor is set or the anchor's object is
 * inactive.
 */
using UnityEngine;

public class FaceToCam : MonoBehaviour {
	public static FaceToCam Instance;
    public Transform camAnchor;
    private GameObject camObj;
	public Transform treeAnchor;
	public float activeRange;
	private Transform[] 	treeTransform;
	private Renderer[] 	treeRenderer;

	void Awake() {
		Instance = this;
		if (treeAnchor == null) {
			treeAnchor = transform;
		}
		// Only children present at Awake are cached; later children are never turned.
		treeTransform = new Transform[treeAnchor.childCount];
		treeRenderer = new Renderer[treeAnchor.childCount];
		for (int i = 0 ; i < treeAnchor.childCount ; i ++) {
			treeTransform[i] = treeAnchor.GetChild(i);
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
		for (int i = 0 ; i < treeTransform.Length ; i ++) {
			// Children not rendered by any camera are skipped to save work.
			if (!treeRenderer[i].isVisible) {
				continue;
			}
			// The target uses the child's own height, so it rotates only about Y and stays
			// upright.
			treeTransform[i].LookAt(new Vector3(camAnchor.position.x, treeTransform[i].position.y, camAnchor.position.z));
		}
	}
}
