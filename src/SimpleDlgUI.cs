using DCTools.Anim;
using UnityEngine;
using UnityEngine.UI;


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
