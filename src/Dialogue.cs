/*
 * Generic yes/no dialog. Init fills the title, message, captions and icon, stores the handler and
 * can start a five-second auto-close countdown. A choice, whether tapped or made by the countdown,
 * plays its sound and calls the handler with 0 for yes or another value for no. The dialog is then
 * removed through GameObjectProvider, or deactivated when no provider exists.
 */
using System;
using DCTools.Anim;
using DCTools.Sound;
using DCTools.Utility;
using UnityEngine;
using UnityEngine.UI;

using DCTools.Manager;

public class Dialogue : DCAnimateClose {

    public Text titleText;
    public Text messageText;
    public Text yesText;
    public Text noText;
    public Text autoText;
    public GameObject yesBtn;
    public GameObject noBtn;

    public Image iconImage;

    private string noSound;
    private string yesSound;
    private float autoTime; // auto click 5초

    private Action<int> selectAction;

	/// <summary>
	/// Resets both button sounds to "click" on every enable, so Init must run after the dialog is
	/// enabled or its custom sounds are overwritten.
	/// </summary>
	void OnEnable () {
		DCUtility.soundPopAtOrigin ("pop" ,false);
        noSound = yesSound = "click";
    }

	void Update () {
	    // The countdown fires once: after it reaches zero or below, autoTime stays non-positive
	    // and this branch is skipped.
	    if (autoTime > 0)
        {
	        autoTime -= Time.deltaTime;

	        if (autoText != null)
	        {
	            autoText.text = Mathf.Round(autoTime).ToString();
	        }

	        if (autoTime <= 0)
	        {
	            // Timing out picks option 1, the no choice.
	            ButtonActSelect(1);
	        }
	    }
	}

    public void InitWithColor(string title, Sprite iconSprite, string message, string yesCaption, string noCaption, Action<int> handler ,Color spriteColor , bool autoClose = false ,string yesSoundName = "" , string noSoundName ="" )
    {
        
        Init(title, iconSprite, message ,yesCaption, noCaption, handler ,autoClose, yesSoundName ,noSoundName);
    
        // The tint is applied only when there is an icon, because a null sprite hides the image.
        if(iconSprite != null )
        {
            iconImage.color = spriteColor; 
        }

    }

    public void Init(string title, Sprite iconSprite, string message ,string yesCaption, string noCaption, Action<int> handler ,bool autoClose = false , string yesSoundName = "" , string noSoundName ="")
    {

        if(titleText != null)
        {
            titleText.text = title;
        }

        messageText.text = message;


        selectAction = handler;

        // A null or empty caption hides the matching button.
        if (string.IsNullOrEmpty(yesCaption))
        {
            yesBtn.SetActive(false);
        }
        else
        {
            yesBtn.SetActive(true);
            if(yesText != null)
            {
                yesText.text = yesCaption;
            }
        }

        if (string.IsNullOrEmpty(noCaption))
        {
            noBtn.SetActive(false);
        }
        else
        {
            noBtn.SetActive(true);
            if(noText != null)
            {
                noText.text = noCaption;
            }
        }

        if (iconSprite == null)
        {
            iconImage.gameObject.SetActive(false);
        }
        else
        {
            iconImage.gameObject.SetActive(true);
            iconImage.sprite = iconSprite;
            // Native size is applied only when the image does not preserve aspect, so
            // aspect-preserving icons keep their layout size.
            if(!iconImage.preserveAspect)
                iconImage.SetNativeSize();
        }
        
        if (!string.IsNullOrEmpty(yesSoundName))
        {
            yesSound = yesSoundName;
        }
         
        if (!string.IsNullOrEmpty(noSoundName))
        {
            noSound = noSoundName;
        }

        autoTime = autoClose ? 5 : 0;

        if (autoText != null)
        {
            // The countdown label's parent is shown only for auto-close dialogs, and the label
            // starts at 5 or 0.
            autoText.transform.parent.gameObject.SetActive(autoClose);
            autoText.text = autoTime.ToString();
        }
    }

    public void ButtonActSelect(int selectOption)
    {
        // Choices are ignored once isQuit or isKill is set.
        if (isQuit || isKill)
            return;

        DCUtility.soundPopAtOrigin(selectOption == 0 ? yesSound : noSound ,false);


        if (selectAction != null)
            selectAction(selectOption);

        if (GameObjectProvider.Instance == null)
            gameObject.SetActive(false);
        else
            GameObjectProvider.Instance.KillObject(gameObject);
    }

}
