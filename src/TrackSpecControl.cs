/*
 * Holds the track's marker transforms and, per game mode, a set of camera tabs for the title,
 * intro, ending and podium shots. OnEnable picks the tab set that matches
 * GameData.selectedGameMode and deselects every tab, so it must have run before CloseCamEvent or
 * any Cam* method. The standby, end and podium methods move player models onto marker transforms
 * and start animator states. The Cam* methods select one tab, give that tab's camera per-layer
 * culling distances built in Awake from AppData, and hand the camera to FaceToCam when one exists.
 */
using UnityEngine;

public class TrackSpecControl : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake so other scripts can reach the current track's instance.
    /// </summary>
    public static TrackSpecControl Instance;

    public float trackStartPtg;
    public float trackStartLugePtg;
    public float trackReadyPtg;
    public float trackOnPtg;
    public float trackEndPtg;
    public float trackEndCamPtg;

    public Transform[] podiumPos; // 시상대 위치

    public Transform[] posBobStandby; // 1,2인승썰매 대기 위치
    public Transform[] posBobEnd; // 1,2인승썰매 종료 위치

    public Transform posLugeStandby; // 루지 대기 위치
    public Transform posLugeEnd; // 루지 종료 위치

    public Transform posSkeStandby; // 스켈레톤 대기 위치
    public Transform posSkeEnd; // 스켈레톤 종료 위치

    public GameObject podiumObj;

    /// <summary>
    /// Indexed by game mode as OnEnable reads it: 0 for bobsleigh, 1 for luge, 2 for skeleton.
    /// Within each set, tabs 0 to 3 are the title, intro, ending and podium cameras.
    /// </summary>
    public DCTab[] camTabArray;
    private DCTab camTab;

    float[] distances;

    void Awake()
    {
        Instance = this;

        if(AppData.Instance == null)
            return;

        // One entry per Unity layer (32). Layers left at zero use the camera's far clip plane;
        // layers 10, 11, 14 and 16 take the track and background distances from AppData. The array
        // stays null when AppData is absent, because of the early return above.
        distances = new float[32];        
        distances[10] = AppData.Instance.trackCullDisatance;
        distances[11] = AppData.Instance.bgCullDistance;
        distances[14] = AppData.Instance.bgCullDistance;
        distances[16] = AppData.Instance.bgCullDistance;
    }

    void OnEnable()
    {
        // Returning here leaves camTab unassigned, so the camera methods below rely on this having
        // run with both the start flag and DataClass present.
        if(StartFlag.isStart == false || DataClass.Instance == null)
        {
            return;
        }
        
        // -1 deselects every tab in every set, so no camera shot stays active when the track is
        // enabled.
        System.Array.ForEach(camTabArray, delegate(DCTab tab) { tab.TabSelect(-1); });

        // A mode other than these three leaves camTab as it was.
        switch(GameData.selectedGameMode)
        {
        case DCGameMode.Bobsleigh:
            camTab = camTabArray[0];
            break;

        case DCGameMode.Luge:
            camTab = camTabArray[1];
            break;

        case DCGameMode.Skeleton:
            camTab = camTabArray[2];
            break;
        }
    }

    // 썰매 대기 위치 이동
    public void BobsleighStandbyPlayer(GameObject playerModel1, GameObject playerModel2)
    {
        playerModel1.transform.position = posBobStandby[0].position;
        playerModel1.transform.rotation = posBobStandby[0].rotation;

        playerModel2.transform.position = posBobStandby[1].position;
        playerModel2.transform.rotation = posBobStandby[1].rotation;

        // Random.Range with int bounds excludes the maximum, so this yields 0 or 1 and decides
        // which rider gets which of the two standby states.
        switch(Random.Range(0, 2))
        {
        case 0:
            playerModel1.GetComponent<Animator>().Play("b-standby-1", 0, -1);
            playerModel2.GetComponent<Animator>().Play("b-standby-3", 0, -1);
            break;

        case 1:
            playerModel1.GetComponent<Animator>().Play("b-standby-3", 0, -1);
            playerModel2.GetComponent<Animator>().Play("b-standby-1", 0, -1);
            break;
        }
    }

    // 루지 대기 위치 이동
    public void LugeStandbyPlayer(GameObject playerModel)
    {
        playerModel.transform.position = posLugeStandby.position;
        playerModel.transform.rotation = posLugeStandby.rotation;
        // Normalized time 0 restarts the state from its beginning.
        playerModel.GetComponent<Animator>().Play("l-standby", 0, 0);
    }

    // 스켈레톤 대기 위치 이동
    public void SkeletonStandbyPlayer(GameObject playerModel)
    {
        playerModel.transform.position = posSkeStandby.position;
        playerModel.transform.rotation = posSkeStandby.rotation;
        playerModel.GetComponent<Animator>().Play("s-standby", 0, 0);
    }

    // 썰매 종료위치 이동
    public void BobsleighEndPlayer(GameObject playerModel1, GameObject playerModel2, bool isWin)
    {
        playerModel1.transform.position = posBobEnd[0].position;
        playerModel1.transform.rotation = posBobEnd[0].rotation;
        playerModel2.transform.position = posBobEnd[1].position;
        playerModel2.transform.rotation = posBobEnd[1].rotation;

        playerModel1.GetComponent<CharOutfit>().FaceAnim((isWin) ? "win" : "lose");
        playerModel2.GetComponent<CharOutfit>().FaceAnim((isWin) ? "win" : "lose");

        playerModel1.GetComponent<Animator>().Play((isWin) ? "b-win-1" : "b-lose-1", 0, 0);
        playerModel2.GetComponent<Animator>().Play((isWin) ? "b-win-2" : "b-lose-2", 0, 0);
    }

    // 루지 종료위치 이동
    public void LugeEndPlayer(GameObject playerModel, bool isWin)
    {
        playerModel.transform.position = posLugeEnd.position;
        playerModel.transform.rotation = posLugeEnd.rotation;
        playerModel.GetComponent<CharOutfit>().FaceAnim((isWin) ? "win" : "lose");
        playerModel.GetComponent<Animator>().Play((isWin) ? "l-win" : "l-lose", 0, 0);
    }

    // 스켈레톤 종료위치 이동
    public void SkeletonEndPlayer(GameObject playerModel, bool isWin)
    {
        playerModel.transform.position = posSkeEnd.position;
        playerModel.transform.rotation = posSkeEnd.rotation;
        playerModel.GetComponent<CharOutfit>().FaceAnim((isWin) ? "win" : "lose");
        playerModel.GetComponent<Animator>().Play((isWin) ? "s-win" : "s-lose", 0, 0);
    }

    // 시상대 위치 이동
    public void PodiumPlayer(GameObject playerModel, GameObject otherModel1, GameObject otherModel2, int pos)
    {
        // The player takes slot pos and the two others fill the remaining slots in ascending
        // order; for example, pos 1 puts otherModel1 on slot 0 and otherModel2 on slot 2. A null
        // other model is left where it is.
        playerModel.transform.position = podiumPos[pos].position;
        playerModel.transform.rotation = podiumPos[pos].rotation;

        switch(pos)
        {
        case 0:
            if(otherModel1 != null)
            {
                otherModel1.transform.position = podiumPos[1].position;
                otherModel1.transform.rotation = podiumPos[1].rotation;
            }
            if(otherModel2 != null)
            {
                otherModel2.transform.position = podiumPos[2].position;
                otherModel2.transform.rotation = podiumPos[2].rotation;
            }
            break;

        case 1:
            if(otherModel1 != null)
            {
                otherModel1.transform.position = podiumPos[0].position;
                otherModel1.transform.rotation = podiumPos[0].rotation;
            }
            if(otherModel2 != null)
            {
                otherModel2.transform.position = podiumPos[2].position;
                otherModel2.transform.rotation = podiumPos[2].rotation;
            }
            break;

        case 2:
            if(otherModel1 != null)
            {
                otherModel1.transform.position = podiumPos[0].position;
                otherModel1.transform.rotation = podiumPos[0].rotation;
            }
            if(otherModel2 != null)
            {
                otherModel2.transform.position = podiumPos[1].position;
                otherModel2.transform.rotation = podiumPos[1].rotation;
            }
            break;
        }
    }

    // 카메라 연출 스킵
    public void CloseCamEvent()
    {
        // -1 deselects every tab of the current mode's set, which ends whatever camera shot is
        // showing.
        camTab.TabSelect(-1);
    }

    void SetCullingDistance(int num)
    {
        // Each tab object must have a child at camAnchor/cam that carries a Camera. Callers run
        // this after TabSelect, so the lookup targets the tab that was just selected.
        Camera camera = camTab.GetTabObject(num).transform.Find("camAnchor/cam").GetComponent<Camera>();
        camera.layerCullDistances = distances;
    }

    // 카메라 연출:타이틀
    public void CamTitle()
    {
        // Tab 0 is the title shot; the three methods below repeat the same select, cull and anchor
        // steps with tabs 1 to 3.
        camTab.TabSelect(0);
        SetCullingDistance(0);

        // FaceToCam is optional; when it exists, it gets the new shot's camera transform as its
        // anchor.
        if(FaceToCam.Instance != null)
            FaceToCam.Instance.SetCamAnchor(camTab.GetTabObject(0).transform.Find("camAnchor/cam"));
    }

    // 카메라 연출:인트로
    public void CamIntro()
    {
        camTab.TabSelect(1);
        SetCullingDistance(1);

        if(FaceToCam.Instance != null)
            FaceToCam.Instance.SetCamAnchor(camTab.GetTabObject(1).transform.Find("camAnchor/cam"));
    }

    // 카메라 연출:엔딩
    public void CamEnd()
    {
        camTab.TabSelect(2);
        SetCullingDistance(2);

        if(FaceToCam.Instance != null)
            FaceToCam.Instance.SetCamAnchor(camTab.GetTabObject(2).transform.Find("camAnchor/cam"));
    }

    // 카메라 연출:시상대
    public void CamPodium()
    {
        camTab.TabSelect(3);
        SetCullingDistance(3);

        if(FaceToCam.Instance != null)
            FaceToCam.Instance.SetCamAnchor(camTab.GetTabObject(3).transform.Find("camAnchor/cam"));
    }

    // 시상대 핸들
    public void PodiumTurn(bool show)
    {
        // The null check lets tracks without a podium object ignore this call.
        if(podiumObj != null)
            podiumObj.SetActive(show);
    }
}
