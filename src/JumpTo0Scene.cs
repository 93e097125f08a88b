/*
 * Loads the scene at build index 0 whenever StartFlag.isStart is still false.
 */
using UnityEngine;

public class JumpTo0Scene : MonoBehaviour
{
    void Awake()
    {
        if(!StartFlag.isStart)
        Application.LoadLevel(0);

    }
}
