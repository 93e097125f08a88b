/*
 * Drives the social panel, achievements, leaderboard reporting and loading, the global rank panel
 * and the leaderboard button. These go through GameServiceManager and SocialService, and the tests
 * check which page each panel shows when signed in and when signed out. Each test starts from the
 * started game of ServiceTest. Sign-in happens either through the panel's login button or directly
 * through GameServiceManager.Instance.SignIn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SocialTests : ServiceTest
{
	/// <summary>The social panel with its signed-in and signed-out pages, after its first frame.</summary>
	static SocialUI SocialPanel()
	{
		SocialUI social = Scenes.Wire<SocialUI>(new GameObject("social"));
		// Two pages: the asserts below expect page 0 when signed in and page 1 when signed out.
		Tabs(2, social.loginSelect);
		// One frame lets the panel pick its page from the sign-in state before the caller checks
		// it.
		Engine.RunFrame();
		return social;
	}

	/// <summary>
	/// Signed out, an achievement unlock reports false and the achievements button toasts
	/// please-login. After the panel's login, page 0 shows and the unlock reports true; logout
	/// returns the panel to page 1.
	/// </summary>
	[Fact]
	public void SignInAndOutFromTheSocialPanelAndAchievementsNeedIt()
	{
		SocialUI social = SocialPanel();
		Assert.Equal(1, Shown(social.loginSelect));

		bool? unlocked = null;
		GameServiceManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_FIRST_VS_WIN_ID", ok => unlocked = ok);
		Assert.False(unlocked);
		social.ButtonAct_ShowAchievementsUI();
		Assert.Contains(Localization.Get("pleaseLogin"), Toasts());

		social.ButtonAct_LogIn();
		Assert.Equal(0, Shown(social.loginSelect));
		Assert.True(SocialService.IsAuthenticated());
		GameServiceManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_FIRST_VS_WIN_ID", ok => unlocked = ok);
		Assert.True(unlocked);

		social.ButtonAct_Logout();
		Assert.Equal(1, Shown(social.loginSelect));
		Assert.False(SocialService.IsAuthenticated());
	}

	// A relaunch is a new process: it finds the platform signed out, and signing in again gives the player.
	[Fact]
	public void AfterARelaunchTheSocialPanelSignsInAgainWithThePlayer()
	{
		// After the relaunch the panel shows the signed-out page 1, even though the player signed
		// in before. Logging in again authenticates the player with the name "Player".
		GameServiceManager.Instance.SignIn();
		Scenes.Relaunch();
		SocialUI social = SocialPanel();
		Assert.Equal(1, Shown(social.loginSelect));

		social.ButtonAct_LogIn();
		Assert.True(SocialService.IsAuthenticated());
		Assert.Equal("Player", SocialService.GetPlayerName());
	}

	/// <summary>
	/// Builds the rank panel for the given score type with three content pages and two rank slots.
	/// The tests activate it themselves, so its loading starts when they choose.
	/// </summary>
	GlobalRankUI RankPanel(int scoreType)
	{
		return Scenes.Open<GlobalRankUI>("globalRank", p =>
		{
			p.scoreType = scoreType;
			Tabs(3, p.contentsTab);
			p.rankSlot = new[] { Scenes.Wire<GlobalRankSlot>(new GameObject("slot0")), Scenes.Wire<GlobalRankSlot>(new GameObject("slot1")) };
		}, false);
	}

	/// <summary>
	/// The player's 1500 VS score is reported and the leaderboard preloaded. The rank is reset to
	/// -1 so that the 1 checked later must come from the panel's own load. Within 600 frames the
	/// panel leaves page 0 for page 1, with the player shown as "1st" and the unused second slot
	/// hidden.
	/// </summary>
	[Fact]
	public void VsWinningsReportedAndLoadedShowThePlayerFirstOnTheRankPanel()
	{
		GameServiceManager.Instance.SignIn();
		User.totalVsReward = 1500;
		GameServiceManager.Instance.ReportScore(1500, "YOUR_LEADERBOARD_VERSUS_SCORE_ID");
		GameData.selectedGameType = DCGameType.VS;
		DataClass.Instance.PreloadLeaderboard();
		GameData.leaderboardPlayerRank = -1;

		GlobalRankUI panel = RankPanel(1);
		panel.gameObject.SetActive(true);
		Assert.True(Engine.RunUntil(() => Shown(panel.contentsTab) != 0, 600));

		Assert.Equal(1, Shown(panel.contentsTab));
		Assert.Equal(1, GameData.leaderboardPlayerRank);
		Assert.Equal("1st", panel.rankSlot[0].rankText.text);
		Assert.Equal("Player", panel.rankSlot[0].nameText.text);
		Assert.Equal("1500", panel.rankSlot[0].scoreText.text);
		Assert.False(panel.rankSlot[1].gameObject.activeSelf);
	}

	// Once the board's users are loaded, the player's own profile is the one with the player's id.
	[Fact]
	public void MyProfileIsFoundByMyIdAmongTheLoadedUsers()
	{
		GameServiceManager service = GameServiceManager.Instance;
		service.SignIn();
		service.ReportScore(1500, "YOUR_LEADERBOARD_VERSUS_SCORE_ID");
		string[] ids = null;
		// Collects the user ids of the board's scores, which are then passed to the profile load.
		service.LoadRankFromLeaderboard("YOUR_LEADERBOARD_VERSUS_SCORE_ID", (rank, data) => ids = data.Scores.Select(s => s.userID).ToArray());
		Assert.True(Engine.RunUntil(() => ids != null, 100));
		service.LoadUserProfile(ids, cache => { });

		// The player's own entry must be picked out by id among the profiles loaded for the
		// board's scores.
		Assert.Equal(service.playerInfo.id, service.GetMyLPlayerInfo().id);
	}

	/// <summary>
	/// Signed out, the panel shows no page after 10 frames (Shown stays -1). Signed in with nothing
	/// reported, it still shows page 0 after 480 frames, then switches to page 2 within 40 more.
	/// </summary>
	[Fact]
	public void RankPanelStaysAsItWasSignedOutAndGivesUpAfterTenSecondsWithoutABoard()
	{
		GlobalRankUI panel = RankPanel(0);
		panel.gameObject.SetActive(true);
		Engine.RunFrames(10);
		Assert.Equal(-1, Shown(panel.contentsTab));
		panel.gameObject.SetActive(false);

		GameServiceManager.Instance.SignIn();
		panel.gameObject.SetActive(true);
		Engine.RunFrames(480);
		Assert.Equal(0, Shown(panel.contentsTab));
		Assert.True(Engine.RunUntil(() => Shown(panel.contentsTab) == 2, 40));
	}

	/// <summary>
	/// Signed out, the button opens a please-login dialog whose choice 0 signs in. Once signed in,
	/// the button opens no dialog.
	/// </summary>
	[Fact]
	public void LeaderboardButtonSignedOutAsksToSignInAndYesSignsIn()
	{
		LeaderboardBtn button = Make<LeaderboardBtn>("leaderboardBtn");
		button.ButtonAct_Leaderboard();
		Assert.Equal(Localization.Get("pleaseLogin"), Open<Dialogue>().messageText.text);

		Answer<Dialogue>(0);
		Assert.True(SocialService.IsAuthenticated());
		button.ButtonAct_Leaderboard();
		Assert.Null(Open<Dialogue>());
	}
}
