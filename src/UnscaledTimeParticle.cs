/*
 * Steps the particle system by unscaled time, so it plays even at Time.timeScale 0.
 */
using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour
{
    void Update()
    {
        GetComponent<ParticleSystem>().Simulate(Time.unscaledDeltaTime, true, false);
    }
}
