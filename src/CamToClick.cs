/*
 * Implements gaze-style clicking. Each frame a ray is cast from this object along the camera's
 * forward direction, and a UI Button the ray stays on for clickTime seconds of real time gets its
 * onClick invoked. While that timer runs, the hit object is selected in the scene's EventSystem.
 * The selection is cleared when the click fires or the gaze leaves. After a click, the same object
 * cannot fire again until the ray misses every target and isClicked is reset.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CamToClick : MonoBehaviour {

    public Transform camTrans;
	public LayerMask targetLayerMask;
    public float clickTime;
    private Transform myTrans; // Reference to the transformation component.
    private float clickEndtime;
    private GameObject lastObj;
    private UnityEngine.UI.Button lastButton;
    private bool isPress ;
    private bool isClicked;


    private EventSystem myEventSystem;
    void Awake()
	{
		// Set the reference.
		myTrans = transform;
    }

    void OnEnable()
    {
        // Requires a scene object named exactly "EventSystem" that carries an EventSystem
        // component.
        GameObject eventSystemObj = GameObject.Find("EventSystem");
        lastButton = null;
        myEventSystem = eventSystemObj.GetComponent<EventSystem>();
    }

    void Update()
    {
        // The deadline is checked before the new raycast, so a press whose time is up still fires
        // for the previous object even if the gaze moves away in this frame.
        if (isPress && lastObj && Time.realtimeSinceStartup >= clickEndtime)
        {
            if (lastObj != null)
            {
                if(lastObj.GetComponent<UnityEngine.UI.Button>() != null)
                    lastObj.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();

                isClicked = true;
            }
            isPress = false;
            myEventSystem.SetSelectedGameObject(null);
        }

        Vector3 forward = camTrans.TransformDirection(Vector3.forward);
       

        RaycastHit hit;
        
            if (Physics.Raycast(myTrans.position, forward, out hit, 100000.0f, targetLayerMask))
            {
                // Keeping the gaze on an object that was just clicked does nothing; moving to a
                // different object falls through and starts a new press there.
                if (isClicked && hit.collider.gameObject == lastObj) return;
                if (hit.collider.gameObject != lastObj)
                    isPress = false;

                lastObj = hit.collider.gameObject;
                // Cached once per enable from the first object hit; on a miss, a pending press is
                // cancelled only when this has been set.
                if (lastButton == null)
                    lastButton = lastObj.GetComponent<UnityEngine.UI.Button>();


                if (!isPress)
                {
                    isPress = true;
                    myEventSystem.SetSelectedGameObject(lastObj);
                    // Example: with clickTime 1.5 and a first hit at real time 10.0, onClick fires
                    // on the first frame at or after 11.5.
                    clickEndtime = Time.realtimeSinceStartup + clickTime;
                }
            }
            else
            {
                isClicked = false;

                if (lastButton != null && isPress)
                {
                    isPress = false;
                    myEventSystem.SetSelectedGameObject(null);
                }
            }
        
    }
}
