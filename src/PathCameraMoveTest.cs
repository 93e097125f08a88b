/*
 * Places this camera on the iTween path "track002" a fixed world distance behind targetPM's
 * progress and turns it, yaw only, toward a point slightly ahead. Runs in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PathCameraMoveTest : MonoBehaviour {
    Transform tf;

    public PathMoveControl targetPM;

    public float dist;

    Vector3[] pathArray;

    float percentage;

    float PathOnePercent;
    float RealOnePercent;
    float Distortion;
    float RealPercentToMove;

    float deltaValue = 0.01f;

	// Use this for initialization
	void Start () {
        tf = GetComponent<Transform>();
        pathArray = iTweenPath.GetPath("track002");
	}
	
	// Update is called once per frame
	void Update () {
        CalcPrepoint(targetPM.percentage);
        iTween.PutOnPath(tf, pathArray, percentage);
        // The point looked at is 0.01 of progress ahead, capped at the path end.
        tf.LookAt(iTween.PointOnPath(pathArray, CalcOverValue(percentage)));
        tf.eulerAngles = new Vector3(0, tf.eulerAngles.y, 0);
	}

    void CalcPrepoint(float currentPercent) {
        // Within the first 0.01 of progress the camera snaps to the path start.
        if(CalcDownValue(currentPercent) <= 0) {
            percentage = 0;
            return;
        }

        // World length covered by the last 0.01 of progress here, compared below with 1% of the
        // whole path to correct for uneven point spacing.
        PathOnePercent = Vector3.Distance(iTween.PointOnPath(pathArray, currentPercent), iTween.PointOnPath(pathArray, CalcDownValue(currentPercent)));
        if (PathOnePercent <= 0) {
            percentage = 0;
            return;
        }
        RealOnePercent = iTween.PathLength(pathArray) * deltaValue;
        // With a path 1000 long, RealOnePercent is 10; if the local 0.01 covers 5, Distortion is
        // 2.
        Distortion = RealOnePercent / PathOnePercent;

        RealPercentToMove = dist / iTween.PathLength(pathArray);
        // Continuing that case with dist 20: RealPercentToMove is 0.02, so the camera sits 0.04 of
        // progress behind.
        percentage = currentPercent - (RealPercentToMove * Distortion);

        if (percentage > 1) percentage = 1;
        else if (percentage < 0) percentage = 0;
    }

    float CalcDownValue(float val) {
        val -= deltaValue;
        if(val < 0) {
            val = 0;
        }
        return val;
    }
    float CalcOverValue(float val) {
        val += deltaValue;
        if (val > 1) {
            val = 1;
        }
        return val;
    }
}
