/*
 * Measures how far the player sled has travelled through a corner toward destinationPoint once it
 * starts leaning hard, publishing 0 to 1 in GameData.destinationPoint. The trigger catches the
 * player, Update starts and runs the measurement, and PathMoveControl calls EndPoint at the
 * corner's end.
 */
using UnityEngine;

public class PreliminaryInspection : MonoBehaviour
{
    public Transform destinationPoint;

    private Transform target;

    private Transform myTf;

    private bool inspection;

    public float percent;

    private float distFromStart;
    private float distToDestination;

    private float gatherStartDist = -1f;

    private void OnEnable()
    {
        target = null;
        myTf = GetComponent<Transform>();
        gatherStartDist = -1f;
        inspection = false;
    }
    
    private void Update()
    {
        if (target != null && !inspection)
        {
            // Until inspection starts, the window follows speed at half its value in units; after
            // that it stays frozen.
            gatherStartDist = GameData.speed * 0.5f;

            if (Vector3.Distance(target.position, destinationPoint.position) < gatherStartDist && Mathf.Abs(GameData.sledAngle) > 30f)
            {
                inspection = true;                
            }
        }

        if (inspection)
        {
            distFromStart = Vector3.Distance(target.position, myTf.position);
            distToDestination = Vector3.Distance(target.position, destinationPoint.position);

            percent = distFromStart / (distFromStart + distToDestination);
            // Example: with a window of 10 and the sled 4 units from the destination, percent is
            // 0.6.
            percent = 1f - (distToDestination / gatherStartDist);
			GameData.destinationPoint = percent;
        }
    }

	private void OnTriggerEnter(Collider other)
    {
        if (!inspection && other.tag.Equals("Player"))
        {
            target = other.transform;
            percent = 0f;
            GameData.destinationPoint = 0f;
        }
    }

    /// <summary>
    /// Resets for the next pass and reports to SubGameControl; PathMoveControl calls it on a
    /// CornerEnd trigger.
    /// </summary>
    public void EndPoint()
    {
        inspection = false;
        percent = 1f;
		GameData.destinationPoint = 1f;
        target = null;

        SubGameControl.Instance.CheckCurveAccelSuccess();
    }
}
