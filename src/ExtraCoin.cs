/*
 * Despawns this extra coin back to the pool when the Complete message arrives at the end of its
 * tween.
 */
using UnityEngine;

public class ExtraCoin : MonoBehaviour {

    void Complete()
    {
        PoolManagerUtility.Despawn(string.Empty, transform);
    }
}
