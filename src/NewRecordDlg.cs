/*
 * Formats the new and previous records with the same format string set on the component, so both
 * show identical precision and text.
 */
using UnityEngine.UI;

using DCTools.Anim;
using DCTools.Sound;
using DCTools.Utility;
using DCTools.Manager;


public class NewRecordDlg : DCAnimateClose
{
    public string format;

    public Text newRecordText;
    public Text oldRecordText;


     public void Init(float newRecord, float oldRecord)
    {
        newRecordText.text = string.Format(format, newRecord);
        oldRecordText.text = string.Format(format, oldRecord);
    }


}
