/*
 * Keeps a single persistent game controller. It routes the Escape/back key through the UI layers,
 * counts nested pauses around Time.timeScale, and shows and handles the app-exit dialog. It also
 * forwards scene-load events and calls for tips, outfits, ads and VR to their managers. On a back
 * press it checks the VR play states first, then the children of the UIAnchorOver object, then
 * those of UIAnchor, and opens the exit dialog when nothing has handled the key. PauseGame and
 * ResumeGame share the static pauseDepth and backupTimeScale, so each pause needs a matching
 * resume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
public class GameControl : MonoBehaviour {
	public static GameControl Instance = null;

	public DCAction OnLevelLoadEnd;

	[HideInNormalInspector] public bool exitMenuIsPop = false;

	[HideInNormalInspector] public int screenWidth = 0;
	[HideInNormalInspector] public int screenHeight = 0;

    public static int pauseDepth = 0;
    public static float backupTimeScale = 0f;

	public PlayMakerFSM fsm;

    bool exitWithMenu = false;

    public bool gameModeSelected = false;

	void Awake(){

		exitMenuIsPop = false;

        // A second copy, or one created before StartFlag.isStart is set, destroys itself before
        // touching Instance, so the first accepted controller stays the singleton.
        if (Instance != null || !StartFlag.isStart) {
            Destroy(gameObject);
			return;
		}

		Instance = this;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

		screenWidth = Screen.width;
		screenHeight = Screen.height;
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the scene-loaded handler
        // registered only while this component is enabled.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    public void CheckAndPopAttendanceReward()
    {
        if (SettingData.Instance == null)
            return;

        // The reward is granted only when the attendance check passes; the new attendance date is
        // then recorded and user data is saved with the added bucks.
        if (SettingData.Instance.CheckLastAttendanceDate())
        {
            PrefabProvider.Instance.InstancePrefab("attendanceRewardDlg", null, "UIAnchor");
            DataClass.Instance.userData.AddCost(DCCostType.bucks, DCConst.attendanceBuckReward);
            SettingData.Instance.UpdateLastAttendanceDate();
            DataClass.Instance.SaveUserData();
        }
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
	{
		OnLevelLoadEnd.doAction ();
    }

    public static void PauseGame()
    {
        // Only the outermost pause records the time scale, so nested pauses do not overwrite the
        // backup with 0.
        if (pauseDepth == 0)
        {
            backupTimeScale = Time.timeScale;
        }
        pauseDepth++;
        Time.timeScale = 0;
    }

    public static void ResumeGame()
    {
        // Depth is clamped at 0 so an extra resume cannot go negative, and the scale returns only
        // when the last pause is released. Example: at scale 0.5, two pauses give depth 2 and
        // backup 0.5; the first resume leaves the scale at 0, and the second restores 0.5. A saved
        // scale of 0 is restored as 1.
        pauseDepth--;
        if (pauseDepth < 0) pauseDepth = 0;
        if (pauseDepth <= 0)
        {
            Time.timeScale = backupTimeScale == 0 ? 1 : backupTimeScale;
        }
    }
    /// <summary>
    /// Clears every nested pause at once and sets normal speed, ignoring the saved backup scale.
    /// </summary>
    public void ForcedResume()
    {
        Time.timeScale = 1f;
        pauseDepth = 0;
    }

    /// <summary>
    /// Walks the anchor's children from last to first and acts on the first active child with a
    /// known tag, returning true once it has handled one. Inactive children and other tags are
    /// skipped, and false means none matched. UIDontBack gets BackEvent, UIBackable sends BACK to
    /// the FSM, UIOverlap and UIInstance get ButtonActSelect with 1 before being quit or killed,
    /// and UIBase opens the exit dialog.
    /// </summary>
    bool BackEventProc(Transform uiAnchor)
    {
        int c = uiAnchor.childCount;

        for (int i = c - 1; i >= 0; i--)
        {
            Transform o = uiAnchor.GetChild(i);

            if (o.tag == "UIDontBack" && o.gameObject.activeSelf)
            {
                o.gameObject.SendMessage("BackEvent", SendMessageOptions.DontRequireReceiver);
                return true;
            }

            if (o.tag == "UIBackable" && o.gameObject.activeSelf)
            {
                fsm.SendEvent("BACK");
                return true;
            }

            if (o.tag == "UIOverlap" && o.gameObject.activeSelf)
            {
                o.SendMessage("ButtonActSelect", 1, SendMessageOptions.DontRequireReceiver);
                GameObjectProvider.Instance.QuitObject(o.gameObject);
                return true;
            }

            if (o.tag == "UIInstance" && o.gameObject.activeSelf)
            {
                o.SendMessage("ButtonActSelect", 1, SendMessageOptions.DontRequireReceiver);
                GameObjectProvider.Instance.KillObject(o.gameObject);
                return true;
            }

            if (o.tag == "UIBase" && o.gameObject.activeSelf)
            {
                PopAppExitDialogue();
                return true;
            }
        }

        return false;
    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back presses are ignored while a level is loading.
            if (Application.isLoadingLevel)
                return;

            // In the VR play states the key exits the game through the FSM without touching any
            // UI.
            if (fsm.ActiveStateName == "vrPlay" || fsm.ActiveStateName == "vrGame")
            {
                fsm.SendEvent("EXITGAME");
                return;
            }

            GameObject overAnchor = GameObject.FindGameObjectWithTag("UIAnchorOver");

            if (overAnchor != null)
            {
                if (BackEventProc(overAnchor.transform))
                    return;
            }

            GameObject anchor = GameObject.FindGameObjectWithTag("UIAnchor");

            if (anchor != null)
            {
                if (BackEventProc(anchor.transform))
                    return;
            }

            PopAppExitDialogue();
        }
    }

    public void PopAppExitDialogue()
    {

		// The flag blocks a second exit dialog while one is open; ExitDlgAction clears it for any
		// choice.
		if (exitMenuIsPop)
			return;

		exitMenuIsPop = true;

		DlgButtonUI ui = PrefabProvider.Instance.InstancePrefab("pause", Vector3.zero, Quaternion.identity, null, "UIAnchor").GetComponent<DlgButtonUI>();

        ui.Init(ExitDlgAction);
	}

	void ExitDlgAction(int selectNum)
	{
		exitMenuIsPop = false;

		// Choice 0 confirms exiting: user data is saved first, the transition object starts, and
		// the app quits after a one-second wait animation. Any other choice only clears the open
		// flag.
		if (selectNum == 0) {

			DataClass.Instance.SaveUserData ();

			GameObjectProvider.Instance.StartupObject("transition",null);

            exitWithMenu = true;

            DCAnimation.AddWaitAnim(gameObject, 1f, delegate() { Application.Quit(); }, true, true);

		}

	}

    public void FlagGameModeSelected(bool flag)
    {
        gameModeSelected = flag;
    }

    public void SledUpdateOutfit()
    {
        if(SledOutfit.Instance != null)
            SledOutfit.Instance.UpdateOutfit();
    }

    public void SledOutfitAnimate(string animName)
    {
        if (SledOutfit.Instance != null)
            SledOutfit.Instance.AnimateModel(animName);
    }

    public void CheckTip(string tid)
    {
        if (TipManager.Instance == null)
            return;

        TipManager.Instance.CheckTip(tid);
    }

    public void RemoveTip(string tid)
    {
        if (TipManager.Instance == null)
            return;

        TipManager.Instance.RemoveTip(tid);
    }

    public void CheckTipAutoPush()
    {
        // The auto-push tip is skipped while auto-push mode is on.
        if (GameData.IsAutoPushMode)
            return;

        if (TipManager.Instance == null)
            return;

        TipManager.Instance.CheckTip("autoPush");
    }

    public void CheckTipStartingOrder()
    {
        // The starting-order tip is checked only when the current heat count is at least 1.
        if (GameData.currentTrackHeatData.heatCount < 1)
            return;

        if (TipManager.Instance == null)
            return;

        TipManager.Instance.CheckTip("champStartOrder");
    }

    public void VRONOFF(bool isVR)
    {
        if (isVR)
        {
            // Enabling loads the cardboard device only when VR is off; disabling just turns VR
            // off.
            if (!UnityEngine.VR.VRSettings.enabled)
            {
                StartCoroutine(LoadDevice("cardboard"));
            }
        }

        else
        {
            UnityEngine.VR.VRSettings.enabled = false;
        }
    }


    IEnumerator LoadDevice(string newDevice)
    {
        UnityEngine.VR.VRSettings.LoadDeviceByName(newDevice);
        // Waiting one frame lets the newly loaded device take effect before VR is enabled.
        yield return null;
        UnityEngine.VR.VRSettings.enabled = true;
    }


    public void EndGameShowAds()
    {
        ADSController.EndGameShowAds();
    }

    public void RequestEndGameAds()
    {
        ADSController.RequestEndGameAds();
    }


}
