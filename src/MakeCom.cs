using UnityEngine;

public class MakeCom : MonoBehaviour
{
    public Transform com;

    // Use this for initialization
    void Start()
    {
        // com's localPosition is used as is, so com should be a direct child of this object.
        GetComponent<Rigidbody>().centerOfMass = com.localPosition;
    }
}
