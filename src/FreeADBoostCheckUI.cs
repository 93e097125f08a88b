/*
 * Shows the auto-boost anchor only while the auto-push use count is at or below
 * DCConst.adAutoPushMaximumForAppearInMain. It re-checks whenever the count changes while the
 * component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeADBoostCheckUI : MonoBehaviour
{
    public GameObject autoBoostAnchor;

    void OnEnable()
    {
        // Subscription is skipped before startup or when DataClass is missing, and OnDisable skips
        // unsubscribing under the same test.
        if (DataClass.Instance == null || !StartFlag.isStart)
            return;

        DataClass.Instance.userData.OnAutoPushUseCountChange.OnAction += UpdateUI;
        UpdateUI(DataClass.Instance.userData.AutoPushUseCount);
    }

    void OnDisable()
    {
        if (DataClass.Instance == null || !StartFlag.isStart)
            return;

        DataClass.Instance.userData.OnAutoPushUseCountChange.OnAction -= UpdateUI;
    }

    private void UpdateUI(int num)
    {
        autoBoostAnchor.SetActive( num <= DCConst.adAutoPushMaximumForAppearInMain );
    }
}
