/*
 * Button action that cycles through the tabs of cameraObjs, wrapping back to the first after the
 * last, and turns subCam off while the tab switches and on again afterward.
 */
using UnityEngine;

public class ButtonToCameraView : DCButtonToAction {

    public DCTabSelect cameraObjs;

    public GameObject subCam;

    private int currentCam;

    public override void ButtonAct()
    {
        if (cameraObjs == null) return;

        currentCam++;

        if (currentCam >= cameraObjs.tabs.Length) currentCam = 0;

        subCam.SetActive(false);
        cameraObjs.TabSelect(currentCam);
        subCam.SetActive(true);
    }
}
