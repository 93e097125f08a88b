/*
 * On every enable, puts the particle system's renderer on sortingLayerName; Awake falls back to
 * this object's ParticleSystem when none is assigned.
 */
using UnityEngine;

public class DCParticleToLayer : MonoBehaviour
{
    public ParticleSystem ptcSystem;
    public string sortingLayerName;

    void Awake()
    {
        if (ptcSystem == null)
        {
            this.ptcSystem = this.gameObject.GetComponent<ParticleSystem>();
        }
    }

    void OnEnable()
    {
        this.ptcSystem.GetComponent<Renderer>().sortingLayerName = this.sortingLayerName;
    }
}
