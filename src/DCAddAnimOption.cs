/*
 * Each time the object is enabled, plays startAnim from a chosen point at the set speed; an empty
 * startAnim skips everything.
 */
using UnityEngine;

[AddComponentMenu("ValtaLix/anim/animOption")]
public class DCAddAnimOption : MonoBehaviour {

    public string startAnim;

    public float startTime = 0;

    public bool isRandomStart = false;

    public float speed = 1;

	
    public void OnEnable()
    {
        if (string.IsNullOrEmpty(startAnim))
            return;

        // isRandomStart draws a start anywhere within the clip's length and ignores startTime.
        GetComponent<Animation>()[startAnim].time = isRandomStart ? UnityEngine.Random.Range(0, GetComponent<Animation>()[startAnim].length) : startTime;
        GetComponent<Animation>()[startAnim].speed = speed;
        GetComponent<Animation>().Play(startAnim);
	}
}
