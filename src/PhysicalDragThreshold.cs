/*
 * Converts a physical drag distance into the event system's pixel drag threshold, so a drag needs
 * the same finger travel at any screen density.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PhysicalDragThreshold : MonoBehaviour
{
    const float inchToCm = 2.54f;       //cm to inch

    [SerializeField]
    EventSystem eventSystem;

    [SerializeField]
    float dragThresholdCM = 0.5f;

    void Start() {
        if (eventSystem == null)
            eventSystem = GetComponent<EventSystem>();
        SetDragThreshold();
    }

	void SetDragThreshold()
        {
            if (eventSystem != null){
                // Centimetres are turned into inches, then into pixels and truncated: 0.5 cm at
                // 326 dpi gives 0.5*326/2.54 ≈ 64.2, so the threshold is 64.
                eventSystem.pixelDragThreshold = (int)(dragThresholdCM * Screen.dpi / inchToCm);
            }
        }
}
