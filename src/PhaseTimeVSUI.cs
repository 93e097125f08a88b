/*
 * Shows a versus-mode checkpoint time with a grade-based background and sound. It also shows an
 * optional signed difference, hidden when exactly zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhaseTimeVSUI : MonoBehaviour
{
    public DCTab bgTab;
    public Text phaseTimeText;
    public GameObject subDataObj;
    public Text subDataText;

    public void Init(int grade, float time, float subData)
    {
        switch (grade)
        {
            // Only grade 1 plays "newRecord"; grades other than 0 and 1 are silent.
            case 0:
                DCUtility.soundPopAtOrigin("pop");
                break;

            case 1:
                DCUtility.soundPopAtOrigin("newRecord");
                break;
        }

        bgTab.TabSelect(grade);
        phaseTimeText.text = string.Format("{0:0.00}<size=30> sec</size>", time);
        if (subData != 0)
        {
            subDataObj.SetActive(true);
            // Positive values get a "+" prefix and negative values a "-".
            subDataText.text = string.Format("{0:+0.00;-#0.00}", subData);
        }
        else
        {
            subDataObj.SetActive(false);
        }
    }
}
