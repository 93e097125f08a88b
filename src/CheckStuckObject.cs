/*
 * Whenever its trigger touches a collider tagged Track, reports this object's name and position
 * through the static OnStuckDiretion action.
 */
using UnityEngine;

public class CheckStuckObject : MonoBehaviour {
    public static DCAction<string, Vector3> OnStuckDiretion;

    void Start() {

    }
    void Update() {

    }

    void OnTriggerEnter(Collider other) {
        if (other.tag.Equals("Track")) {
			OnStuckDiretion.doAction(this.gameObject.name, transform.position);
        }
    }
}
