/*
 * Sets the localization language from SettingData's app-start code and shows the localized text
 * for key in a Text and/or TextMesh on this object. On the first enable OnEnable runs before
 * Start, so mStarted leaves that first pass to Start alone.
 */
using UnityEngine;

public class DCLocalizeOnAppStart : MonoBehaviour {

    public string key;

    bool mStarted = false;
    
    void OnEnable()
    {
        string lan = SettingData.GetLanCodeAtAppStart();

        Localization.language = lan;

        if (mStarted)
        {
            OnLocalize();
        }
    }

    void Start()
    {
        mStarted = true;

        OnLocalize();
    }

    
    void OnLocalize ()
    {
        // With no key, the text currently shown becomes the key (a TextMesh wins over a Text if
        // both exist); once stored it is reused, so later passes translate the original text
        // rather than an earlier translation.
        if(string.IsNullOrEmpty(key))
        {
            UnityEngine.UI.Text uiText = this.GetComponent<UnityEngine.UI.Text>();
            if(uiText != null)
                this.key = uiText.text;



            TextMesh textMesh =this.GetComponent<TextMesh>();
            if (textMesh != null)
                this.key = textMesh.text;

        }


        if (!string.IsNullOrEmpty(key))
        {
            value = Localization.Get(key);
        }
    }

    public string value
    {
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                UnityEngine.UI.Text uiText = this.GetComponent<UnityEngine.UI.Text>();
                TextMesh textMesh = this.GetComponent<TextMesh>();

                if (uiText != null)
                    uiText.text = value;

                if (textMesh != null)
                    textMesh.text = value;
            }
        }

    }

}
