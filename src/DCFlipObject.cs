/*
 * Each frame compares the object's position on testAxis with offset and, on the chosen side, shows
 * the object turned 180 degrees about flipAxis; otherwise it shows the rotation it had in Awake.
 */
using UnityEngine;

public class DCFlipObject : MonoBehaviour {

    public enum VectorAxis { X, Y, Z }

    public VectorAxis flipAxis = VectorAxis.X;
    public VectorAxis testAxis = VectorAxis.X;
    public float offset;
    public bool isGreater;

    Transform myTransform;
    Vector3 originalRot;

    void Awake()
    {
        myTransform = transform;
        // Captured once; every later frame sets the rotation from this value, so rotations applied
        // elsewhere are overwritten each Update.
        originalRot = transform.eulerAngles;
    }
	
	// Update is called once per frame
	void Update () {
        bool isFlip = false;
        switch (testAxis)
        {
            case VectorAxis.X:
                // && binds tighter than ||, so this reads as (above offset and isGreater) or
                // (below offset and not isGreater); a position exactly at offset never flips. For
                // example, with offset 0 and isGreater true, x = 2 flips, while x = -1 or x = 0
                // does not.
                if(myTransform.position.x > offset && isGreater ||myTransform.position.x < offset && !isGreater)
                {
                    isFlip = true;
                }
                break;

            case VectorAxis.Y:
                if(myTransform.position.y > offset && isGreater ||myTransform.position.y < offset && !isGreater)
                {
                    isFlip = true;
                }
                break;

            case VectorAxis.Z:
                if(myTransform.position.z > offset && isGreater ||myTransform.position.z < offset && !isGreater)
                {
                    isFlip = true;
                }
                break;
        }

        if (isFlip)
        {
            switch (flipAxis)
            {
                case VectorAxis.X:
                    transform.eulerAngles = originalRot + new Vector3(180,0,0);
                    break;

                case VectorAxis.Y:
                    transform.eulerAngles = originalRot + new Vector3(0, 180, 0);
                    break;

                case VectorAxis.Z:
                    transform.eulerAngles = originalRot + new Vector3(0, 0, 180);
                    break;

            }
        }
        else
        {
            transform.eulerAngles = originalRot;
        }
	}
}
