/*
 * Turns the orbit anchor under the camera rig by touch drag. The touch handlers set a target spin
 * speed from each move's pixel delta. Update eases the applied speed toward that target using real
 * elapsed time, so spinning keeps working while game time is scaled down or stopped.
 */
using UnityEngine;

public class OrbitCam : MonoBehaviour
{
	public float	    spinSpeed = 10f;
	Transform 	    rotAnchor;
	Vector2		    oldPos;
	float           spinObjectSpeed;
	float           spinSpeedLerp;
	float           spinObjectYSpeed;
	float           spinSpeedYLerp;
	
	float realTime;

	private void OnEnable()
	{
		rotAnchor = CamControl.Instance.camRotAnchor.Find ("orbitAnchor");
		realTime = Time.realtimeSinceStartup;
		
		if(TouchHandler.Instance == null) return;
		// The handlers are removed in OnDisable, so re-enabling the component does not add them
		// twice.
		TouchHandler.Instance.OnTouchBegin.OnAction	+=TouchBegin;
		TouchHandler.Instance.OnTouchMove.OnAction	+=TouchMove;
		TouchHandler.Instance.OnTouchEnd.OnAction	+=TouchEnd;
	}
	
	private void OnDisable()
	{
		if(TouchHandler.Instance == null) return;
		TouchHandler.Instance.OnTouchBegin.OnAction -=TouchBegin;
		TouchHandler.Instance.OnTouchMove.OnAction 	-=TouchMove;
		TouchHandler.Instance.OnTouchEnd.OnAction 	-=TouchEnd;
	}
	
	void TouchBegin (Vector2 pos)
	{
		oldPos 		= pos;
	}
	
	void TouchMove (Vector2 pos)
	{
		// If x decreases by 5 pixels with spinSpeed 10, the target is 50 degrees per frame around
		// Y. That target holds until the next move or the end of the touch.
		spinObjectSpeed 	= (oldPos.x - pos.x) 	* spinSpeed;
		spinObjectYSpeed 	= (oldPos.y - pos.y) 	* spinSpeed;
		oldPos 				= pos;
	}
	
	void TouchEnd (Vector2 pos)
	{
		spinObjectSpeed 	= 0;
		spinObjectYSpeed 	= 0;
	}

	public void Reset()
	{
		spinObjectSpeed 	= 0;
		spinObjectYSpeed 	= 0;
		spinSpeedLerp		= 0;
		spinSpeedYLerp		= 0;
		rotAnchor.localEulerAngles = Vector3.zero;
	}
	
	void Update()
	{
		if(rotAnchor == null) return;
		
		// The blend factor is the real seconds since the last frame times 10, and Lerp clamps it
		// at 1. A gap of 0.1 s or more therefore jumps straight to the target.
		spinSpeedLerp 	= Mathf.Lerp(spinSpeedLerp, spinObjectSpeed, (Time.realtimeSinceStartup - realTime) * 10);
		spinSpeedYLerp 	= Mathf.Lerp(spinSpeedYLerp, spinObjectYSpeed, (Time.realtimeSinceStartup - realTime) * 10);
		
		// Vertical drag tilts around X and horizontal drag spins around Y.
		rotAnchor.Rotate(new Vector3(-spinSpeedYLerp, spinSpeedLerp, 0));

		realTime = Time.realtimeSinceStartup;
	}
}
