/*
 * Keeps a rigidbody moving in its current direction at a speed that climbs by upSpeed per second
 * up to maxSpeed and is shown in km/h. A wall hit lowers it by downSpeed and freezes time.
 */
using UnityEngine;
using System.Collections.Generic;


public class MoveControllTest : MonoBehaviour {
    public Rigidbody rb;
    public float RealSpeed; // km/h

	float speed;
    public bool isGamePlay;

    public float upSpeed;
    public float downSpeed;
	public float maxSpeed;
    
    public List<Vector3> collisionPos;

	// Use this for initialization
	void Start () {
        collisionPos = new List<Vector3>();
		speed = 20.0f;
        StartPlay();
	}

    void OnGUI () {
		if (GUI.Button (new Rect (10, 10, 100, 100), "pause")) {
            Time.timeScale = 1f;
		}
        GUI.Label(new Rect(10, 120, 100, 300), "SPEED : " + RealSpeed + " km/h");
	}
	
	// Update is called once per frame
	void Update () {
        if (isGamePlay) {
            speed += upSpeed * Time.deltaTime;
            // m/s times 3.6 gives km/h, so 20 m/s shows as 72.
            RealSpeed = speed * 3.6f;
            if (speed > maxSpeed) speed = maxSpeed;
        }
	}
    void FixedUpdate() {
        if (isGamePlay) {
            // Only direction is kept from physics; a zero velocity normalizes to zero, so a
            // stopped body stays stopped.
            rb.velocity = speed * rb.velocity.normalized;
        }
    }

    public void StartPlay() {
        // Replaces the 20 set in Start with the body's actual speed.
        speed = rb.velocity.magnitude;
        isGamePlay = true;
    }

    public void EndPlay() {
        isGamePlay = false;
    }

    public void CollisionWall() {
        // Below 26 a hit changes nothing; otherwise time stays frozen until the OnGUI button sets
        // the time scale back to 1.
        if (speed < 26) return;
        speed -= downSpeed;
        Time.timeScale = 0;
    }
}
