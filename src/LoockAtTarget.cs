using UnityEngine;

public class LoockAtTarget : MonoBehaviour {
	public Transform target;
	Transform tf;
	public bool tracking;

	public RaycastHit hit;

	/// <summary>
	/// 1024 is bit 10, so the ray hits only layer 10.
	/// </summary>
	int layerMask = 1024;

	// Use this for initialization
	void Start () {
		tf = GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
		if(tf != null) { 
			Physics.Raycast(tf.position, tf.forward, out hit, Mathf.Infinity, layerMask);
		}
	}
}
