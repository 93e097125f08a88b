/*
 * Bonus coin and heart counters. While enabled they follow GameData's change events, and each
 * update sets the number and restarts the "pop" animation, including the first draw in OnEnable.
 * Nothing is subscribed before StartFlag.isStart is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayBonusHudUI : MonoBehaviour
{
    public Text coinNumText;
    public Text heartNumText;
    public Animator coinAnim;
    public Animator heartAnim;

    void OnEnable()
    {
        if (StartFlag.isStart == false) return;

        GameData.OnBonusCoinChange.OnAction += UpdateCoin;
        GameData.OnBonusHeartChange.OnAction += UpdateHeart;

        UpdateCoin(GameData.BonusCoin);
        UpdateHeart(GameData.BonusHeart);
    }

    void OnDisable()
    {
        // This mirrors the OnEnable guard, so only handlers that were added get removed.
        if (StartFlag.isStart == false) return;

        GameData.OnBonusCoinChange.OnAction -= UpdateCoin;
        GameData.OnBonusHeartChange.OnAction -= UpdateHeart;
    }

    void UpdateHeart(int num)
    {
        heartAnim.Play("pop", 0, 0);
        heartNumText.text = num.ToString();
    }

    void UpdateCoin(int num)
    {
        coinAnim.Play("pop", 0, 0);
        coinNumText.text = num.ToString();
    }
}
