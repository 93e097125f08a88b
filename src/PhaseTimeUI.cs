/*
 * Shows one checkpoint time with a grade-based background and sound, plus an optional signed
 * difference.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhaseTimeUI : MonoBehaviour
{
    public Text phaseTimeText;
    public DCTab bgTab;
    public GameObject subDataObj;
    public Text subDataText;

    public void Init(int grade, float time, float subData)
    {
        switch (grade)
        {
            // Grade 0 plays "pop", grades 1 and 2 play "newRecord", and any other grade is silent.
            case 0:
                DCUtility.soundPopAtOrigin("pop");
                break;

            case 2:
            case 1:
                DCUtility.soundPopAtOrigin("newRecord");
                break;
        }

        bgTab.TabSelect(grade);
        phaseTimeText.text = string.Format("{0:0.00}<size=30> sec</size>", time);
        if (subData != 0)
        {
            subDataObj.SetActive(true);
            // Two format sections: 1.234 shows "+1.23" and -0.5 shows "-0.50". A difference of
            // exactly zero hides the row.
            subDataText.text = string.Format("{0:+0.00;-#0.00}", subData);
        }
        else
        {
            subDataObj.SetActive(false);
        }
    }
}
