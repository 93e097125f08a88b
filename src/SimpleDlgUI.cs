/*
 * Sets the message from a string argument before the base startup runs; a null, empty or
 * non-string argument leaves the existing text.
 */
using DCTools.Anim;
using DCTools.Sound;
using DCTools.Utility;
using UnityEngine;
using UnityEngine.UI;

using DCTools.Manager;

public class SimpleDlgUI : DCAnimateClose
{
    public Text msgText;

   

     public override void Startup(object arg)
    {
        var msg = arg as string;
        if (!string.IsNullOrEmpty(msg))
        {
            msgText.text = msg;
        }

        base.Startup(arg);
    }

}
