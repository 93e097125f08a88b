/*
 * Counts up from each enable or ResetTimer call, showing the remaining seconds and a draining
 * gauge, and clicks activeButton once when limitTime is passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCTimerClicker : MonoBehaviour
{
    public Text timerText;
    public float limitTime;
    public Image gaugeImage;
    public Button activeButton;
    public bool isRealTime;

    float timer = 0;
    float startRealTime = 0;

    bool isStart = false;

    void OnEnable()
    {
        timer = 0;
        startRealTime = Time.realtimeSinceStartup;
        isStart = true;
    }

    public void ResetTimer()
    {
        isStart = true;
        timer = 0;
        startRealTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        if (!isStart)
            return;


        // isRealTime ignores Time.timeScale by measuring real time since the start.
        if(isRealTime)
            timer = Time.realtimeSinceStartup - startRealTime;
        else
            timer += Time.deltaTime;

        // Remaining time is rounded up: with a limit of 10 and 3.2 seconds elapsed, the text shows
        // "7" and the fill is 0.68.
        timerText.text =
            Mathf.Ceil(Mathf.Max(limitTime - timer, 0)) + "";

        gaugeImage.fillAmount = (limitTime - timer)/ limitTime;

        if(timer > limitTime)
        {
            isStart = false;
            activeButton.onClick.Invoke();
        }
    }
}
