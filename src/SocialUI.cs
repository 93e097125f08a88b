/*
 * Drives a panel of buttons for the game service: login, logout, achievements, leaderboards, and
 * cloud save and load. The login tab control shows tab 0 when signed in and tab 1 when not. It is
 * set from the service state at Start, and again after each sign-in result or sign-out. The
 * achievement, leaderboard and cloud actions first check authentication and otherwise show a
 * localized please-login toast. The cloud actions also need a confirmation dialog before calling
 * the service.
 */
using UnityEngine;
using System;


public class SocialUI : MonoBehaviour
{
    /// <summary>
    /// Tab switcher whose index 0 is the signed-in view and 1 the signed-out view, as every call in
    /// this class sets it.
    /// </summary>
    public DCTabSelect loginSelect;

	bool isProcessing = false;

	void Start()
	{
		UpdateUI();
	}

	void Update()
	{
		
	}

	void UpdateUI()
	{
		// Syncs the tabs with the service at startup, so an already active session shows tab 0.
		loginSelect.TabSelect(GameServiceManager.Instance.IsAuthenticated() ? 0 : 1);
	}

    public void ButtonAct_LogIn()
    {
        // Sign-in reports through a callback, so the tabs change only once the result arrives.
        GameServiceManager.Instance.SignIn((bool success) =>
        {
            if (success == true)
            {
                loginSelect.TabSelect(0);
            }
            else
            {
                // On failure the user sees a no-connection toast and the tabs return to the
                // signed-out view.
                ToasterMessage.Instance.SetSimpleMessage(Localization.Get("noConnect"), "pop");
                loginSelect.TabSelect(1);
            }
        });
    }

    void Login(Action<bool> callback)
    {
        GameServiceManager.Instance.SignIn((bool success) => 
        {
            if (success == false)
            {
                ToasterMessage.Instance.SetSimpleMessage(Localization.Get("noConnect"), "pop");    
            }

            callback(success);
        });
    }

    public void ButtonAct_Logout()
    {
        GameServiceManager.Instance.SignOut();

        // Switches to tab 1 right after requesting sign-out, without waiting for any result.
        loginSelect.TabSelect(1);
    }

    public void ButtonAct_ShowAchievementsUI()
    {
        if (GameServiceManager.Instance.IsAuthenticated() == true)
            GameServiceManager.Instance.ShowAchievementsUI();
        else
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("pleaseLogin"), "pop");
    }

    public void ButtonAct_ShowLeaderboardUI()
    {
        if (GameServiceManager.Instance.IsAuthenticated() == true)
            GameServiceManager.Instance.ShowLeaderboardUI(null);
        else
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("pleaseLogin"), "pop");
    }

    public void ButtonAct_CloudSave()
    {
        if (GameServiceManager.Instance.IsAuthenticated() == true)
        {
            // Spawns a confirmation dialog under the UIAnchor parent; the save runs only when the
            // dialog reports choice 0.
            Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
            dlg.Init(string.Empty, null, Localization.Get("cloudSaveDec"), Localization.Get("yes"), Localization.Get("no"), (int num) =>
            {
                if (num == 0)
                {
                    GameServiceManager.Instance.CloudSave();
                }
            }, false, null, null);
        }
        else
        {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("pleaseLogin"), "pop");
        }
    }

    public void ButtonAct_CloudLoad()
    {
        if (GameServiceManager.Instance.IsAuthenticated() == true)
        {
            // Same confirmation flow as cloud save; the load runs only on choice 0.
            Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
            dlg.Init(string.Empty, null, Localization.Get("cloudLoadDec"), Localization.Get("yes"), Localization.Get("no"), (int num) =>
            {
                if (num == 0)
                {
                    GameServiceManager.Instance.CloudLoad();
                }
            }, false, null, null);
        }
        else
        {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("pleaseLogin"), "pop");
        }
    }
}
