/*
 * Versus-mode rank display. It turns itself off when there are no opponents; otherwise it shows "/
 * total racers". Each frame it jitters its anchor and, whenever VSControl's player rank changes,
 * redraws the rank with a "pop" animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankUI : MonoBehaviour
{
    public Text rankText;
    public Text rivalText;
    public Transform noiseMoveAnchor;

    public bool enableNoiseAnim = true;

    /// <summary>
    /// oldRank starts at -1, so the first reported rank other than -1 triggers a draw.
    /// </summary>
    int oldRank = -1;

    void OnEnable()
    {
        if (GameData.currentVSPlayerCount == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        rankText.text = string.Empty;
        // The count includes the player: 3 opponents shows "/4".
        rivalText.text = string.Format("/{0}", GameData.currentVSPlayerCount + 1);
    }

    void Update()
    {
        if (enableNoiseAnim) noiseMoveAnchor.localPosition = NoiseAnim.GetNoiseAnimScaled(0.75f, 0.75f, 0);
        if (VSControl.Instance == null) return;

        if (oldRank != VSControl.Instance.playerRank)
        {
            oldRank = VSControl.Instance.playerRank;
            GetComponent<Animator>().Play("pop", 0, 0);
            UpdateUI(oldRank);
        }
    }

    void UpdateUI(int rank)
    {
        // Ranks 1 to 3 get "st", "nd" and "rd"; every other value gets "th".
        switch (rank)
        {
            case 1:
                rankText.text = string.Format("{0}<size=56>st</size>", rank);
                break;

            case 2:
                rankText.text = string.Format("{0}<size=56>nd</size>", rank);
                break;
        
            case 3:
                rankText.text = string.Format("{0}<size=56>rd</size>", rank);
                break;

            default:
                rankText.text = string.Format("{0}<size=56>th</size>", rank);
                break;
        }
    }
}
