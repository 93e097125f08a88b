/*
 * Opens the platform leaderboard for the game mode and season currently selected, and can show or
 * hide its own GameObject. The click handler checks sign-in first. It then picks one of 27 fixed
 * leaderboard ID strings, three modes times nine seasons, with a switch on
 * GameData.selectedGameMode that holds a nested switch on GameData.selectedSeasonNum, and passes
 * that ID to GameServiceManager.Instance.ShowLeaderboardUI.
 */
using UnityEngine;


public class LeaderboardBtn : MonoBehaviour
{
    /// <summary>
    /// Shows the slot by activating its own GameObject, which also makes Unity run OnEnable on the
    /// components attached to it.
    /// </summary>
    public void ActiveSlot()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the slot by deactivating its GameObject, so it stops rendering and taking input until
    /// ActiveSlot is called again.
    /// </summary>
    public void DeactiveSlot()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Click handler for the leaderboard button. It reads the selection from the static GameData
    /// fields at click time, so it shows whatever mode and season were last chosen elsewhere, not
    /// values stored on this component.
    /// </summary>
    public void ButtonAct_Leaderboard()
    {
        // Returns before any leaderboard request when IsAuthenticatedReqLogin reports false, so
        // nothing below runs without a signed-in session.
        if (!SocialService.IsAuthenticatedReqLogin())
            return;

        // A game mode other than Bobsleigh, Luge or Skeleton matches no case, and the click then
        // does nothing at all.
        switch (GameData.selectedGameMode)
        {
            case DCGameMode.Bobsleigh:
                // Season numbers 0 through 8 map to the ID ending in the same digit. For example,
                // season 3 in Bobsleigh opens LEADERBOARD_ID_BOBSLEIGH_3. A season outside 0–8
                // matches no case and nothing is shown.
                switch (GameData.selectedSeasonNum)
                {
                    case 0:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_BOBSLEIGH_0");
                        break;
                    case 1:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_BOBSLEIGH_1");
                        break;
                    case 2:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_BOBSLEIGH_2");
                        break;
                    case 3:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_BOBSLEIGH_3");
                        break;
                    case 4:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_BOBSLEIGH_4");
                        break;
                    case 5:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_BOBSLEIGH_5");
                        break;
                    case 6:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_BOBSLEIGH_6");
                        break;
                    case 7:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_BOBSLEIGH_7");
                        break;
                    case 8:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_BOBSLEIGH_8");
                        break;
                }
                break;
            case DCGameMode.Luge:
                // Same season-to-ID mapping as Bobsleigh, with the LUGE prefix, and seasons
                // outside 0–8 again show nothing.
                switch (GameData.selectedSeasonNum)
                {
                    case 0:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_LUGE_0");
                        break;
                    case 1:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_LUGE_1");
                        break;
                    case 2:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_LUGE_2");
                        break;
                    case 3:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_LUGE_3");
                        break;
                    case 4:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_LUGE_4");
                        break;
                    case 5:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_LUGE_5");
                        break;
                    case 6:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_LUGE_6");
                        break;
                    case 7:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_LUGE_7");
                        break;
                    case 8:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_LUGE_8");
                        break;
                }
                break;
            case DCGameMode.Skeleton:
                // Same mapping with the SKELETON prefix. The IDs are never built from the numbers
                // at run time, so a new season or mode needs its own case in the matching switch.
                switch (GameData.selectedSeasonNum)
                {
                    case 0:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_SKELETON_0");
                        break;
                    case 1:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_SKELETON_1");
                        break;
                    case 2:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_SKELETON_2");
                        break;
                    case 3:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_SKELETON_3");
                        break;
                    case 4:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_SKELETON_4");
                        break;
                    case 5:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_SKELETON_5");
                        break;
                    case 6:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_SKELETON_6");
                        break;
                    case 7:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_SKELETON_7");
                        break;
                    case 8:
                        GameServiceManager.Instance.ShowLeaderboardUI("LEADERBOARD_ID_SKELETON_8");
                        break;
                }
                break;
        }
    }
}
