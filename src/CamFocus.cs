/*
 * On enable, hands its own transform to FaceToCam as the camera anchor, if that instance exists.
 */
using UnityEngine;

public class CamFocus : MonoBehaviour {
    void OnEnable() {
        if (FaceToCam.Instance != null) {
            FaceToCam.Instance.SetCamAnchor(transform);
        }
    }
}
