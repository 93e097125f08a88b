using UnityEngine;

public class VRModeSelect : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Escape, which Unity also reports for the Android back button, sends BACK to the state
        // machine.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameControl.Instance.fsm.SendEvent("BACK");
        }
    }
}
