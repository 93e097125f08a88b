/*
 * Pages through help tabs with wrap-around in both directions and shows "current / total". Opening
 * the page resets it to the first tab without the pop animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPage : MonoBehaviour
{
    public Animator pageAnim;
    public DCTab pageTab;
    public Text pageText;

    int currentPage;

    void OnEnable()
    {
        currentPage = 0;
        UpdatePage();
        pageTab.TabSelect(0);
    }

    public void ButtonAct_Next()
    {
        currentPage++;
        // Stepping past the last tab returns to 0; Prev wraps 0 to tabLength - 1.
        if(currentPage >= pageTab.tabLength)
        {
            currentPage = 0;
        }
        pageTab.TabSelect(currentPage);
        UpdatePage(true);
    }

    public void ButtonAct_Prev()
    {
        currentPage--;
        if(currentPage < 0)
        {
            currentPage = pageTab.tabLength - 1;
        }
        pageTab.TabSelect(currentPage);
        UpdatePage(true);
    }

    void UpdatePage(bool isAnim = false)
    {
        // currentPage is zero-based, so the first of 5 pages reads "1 / 5".
        pageText.text = string.Format("<color=yellow>{0}</color><size=32> / {1}</size>", currentPage + 1, pageTab.tabLength);
        if(isAnim == true)
        {
            pageAnim.Play("pop",-1,0);
        }
    }
}
