/*
 * Plays the named Animator state from a random point whenever enabled.
 */
using UnityEngine;

public class AnimRandomStart : MonoBehaviour
{
    public string animStateName;

    void OnEnable()
    {
        GetComponent<Animator>().Play(animStateName, 0, Random.Range(0.0f, 1.0f));
    }
}
