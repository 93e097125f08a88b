/*
 * Each frame overwrites PathMoveControl's acceleration with acc. The first frame only caches the
 * instance.
 */
using UnityEngine;

public class BonusAcceleration : MonoBehaviour {

    PathMoveControl pmc;

    public float acc = 0.5f;

	void Update () {

        if (pmc == null)
        {
            pmc = PathMoveControl.Instance;
            return;
        }

        pmc.acceleration = acc;
	
	}
}
