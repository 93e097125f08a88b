/*
 * Opens the options, language and flag screens through Scenes.Open and drives them with their
 * button methods, checking what each button changes at once and what a Relaunch reads back.
 * OpenOptions gives the music, sound and tip tabs two hidden pages each, and IsOn treats page 1 as
 * on. Hiding a screen before Relaunch is how its settings get saved in these tests. The tip
 * setting is tied to the per-tip flags in tipIds: 1 marks a tip as seen, and -1 means it will be
 * shown again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 3: the options screen (music, sound, language, tips), the language panel and the nation flag list.</summary>
public class OptionsTests : GameTest
{
	/// <summary>
	/// The twelve tip flags that the tip toggle reads and writes together.
	/// </summary>
	static readonly string[] tipIds = { "tapScreen", "turnAccel", "autoPush", "wallIndicator", "boost", "bonusGame", "vsGame", "champ4heat", "champStartOrder", "champRetry", "champEliminated", "champPoint" };

	/// <summary>
	/// Each tab gets two pages, and the screen then shows the page matching its setting.
	/// </summary>
	static OptionUI OpenOptions()
	{
		return Scenes.Open<OptionUI>("option", o =>
		{
			foreach (DCTab tab in new[] { o.musicTab, o.soundTab, o.tipTab }) Tabs(2, tab);
		});
	}

	/// <summary>
	/// Shown returns -1 when no page is active, so a tab with nothing shown also reads as off.
	/// </summary>
	static bool IsOn(DCTab tab) { return Shown(tab) == 1; }

	/// <summary>
	/// A new MusicManager on an object that already has an AudioSource; its volume shows the music
	/// setting it picked up.
	/// </summary>
	static AudioSource Music() { return new GameObject("bgm", typeof(AudioSource)).AddComponent<MusicManager>().GetComponent<AudioSource>(); }

	[Fact]
	public void OptionButtonsSwitchMusicSoundLanguageAndTipsAndClosingSavesThem()
	{
		Scenes.StartGame();
		AudioSource music = Music();
		Text label = new GameObject("label", typeof(Text)).GetComponent<Text>();
		label.text = "firstLogin";   // a label without a key uses its text as the key
		label.gameObject.AddComponent<DCLocalizeOnAppStart>();
		// The frame lets DCLocalizeOnAppStart replace the label's text.
		Engine.RunFrame();
		Assert.Equal("Welcome! Here is a first login bonus.", label.text);
		OptionUI option = OpenOptions();
		Assert.True(IsOn(option.musicTab) && IsOn(option.soundTab) && IsOn(option.tipTab));

		option.ButtonAct_Music();
		option.ButtonAct_Sound();
		// One press moves the language from english to korean.
		option.ButtonAct_Language();
		option.ButtonAct_Tip();

		Assert.False(IsOn(option.musicTab) || IsOn(option.soundTab) || IsOn(option.tipTab));
		Assert.Equal(0f, music.volume);
		DCUtility.soundPopAtOrigin("pop_yes");
		// With sound off, the pop is never played through an AudioSource carrying that clip.
		Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), s => s.clip != null && s.clip.name == "pop_yes");
		Assert.Equal("korean", Localization.language);
		Assert.Equal("환영합니다! 첫 접속 보상입니다.", label.text);
		Assert.Equal("한국어", option.languageNameText.text);
		// Turning tips off marks every tip as seen.
		Assert.All(tipIds, id => Assert.Equal(1, User.GetFlag(id)));

		// Hiding the screen saves the settings before the relaunch.
		option.gameObject.SetActive(false);
		Scenes.Relaunch();

		// A MusicManager made after the relaunch starts muted from the saved setting.
		Assert.Equal(0f, Music().volume);
		Assert.Equal("korean", Localization.language);
		option = OpenOptions();
		Assert.False(IsOn(option.musicTab) || IsOn(option.soundTab) || IsOn(option.tipTab));
		Assert.Equal(1, User.GetFlag("champPoint"));
	}

	[Fact]
	public void TipSettingFollowsTheTipsSeenAndTurningItOnShowsThemAllAgain()
	{
		Scenes.StartGame();
		// Skip(1) leaves only the first tip unseen, which is enough for tips to read as on.
		foreach (string id in tipIds.Skip(1)) User.SetFlag(id, 1);
		OptionUI option = OpenOptions();
		Assert.True(IsOn(option.tipTab));
		option.gameObject.SetActive(false);

		// The last tip seen in play: the options screen now shows tips as off.
		User.SetFlag(tipIds[0], 1);
		// Re-enabling the screen re-reads the flags, and with every tip now seen it reports tips
		// as off.
		option.gameObject.SetActive(true);
		Assert.False(IsOn(option.tipTab));
		Assert.Equal(0, SettingData.Instance.tipEnable);

		option.ButtonAct_Tip();
		Assert.True(IsOn(option.tipTab));
		// Turning tips back on resets all twelve flags to -1, so every tip shows again.
		Assert.All(tipIds, id => Assert.Equal(-1, User.GetFlag(id)));
	}

	[Fact]
	public void LanguagePanelRelocalizesShownAndHiddenTextsAndTheOpenOptions()
	{
		Scenes.StartGame();
		OptionUI option = OpenOptions();
		Text hidden = new GameObject("hiddenLabel", typeof(Text)).GetComponent<Text>();
		hidden.gameObject.AddComponent<DCLocalizeOnAppStart>().key = "firstLogin";
		Engine.RunFrame();
		// The label is hidden before the language changes, to check that it still picks up the new
		// language once it is shown.
		hidden.gameObject.SetActive(false);
		LanSelectUI lan = Scenes.Open<LanSelectUI>("lanSelect", l => l.lanEntity = new[] { "english", "korean" }
			.Select(id => new LanSelectUI.LanEntity { id = id, bgImage = new GameObject(id, typeof(Image)).GetComponent<Image>() }).ToArray());

		lan.ButtonAct_Select("korean");

		Assert.Equal("한국어", option.languageNameText.text);
		// The unselected language's background drops to alpha 0.3, and the selected one has alpha
		// 1.
		Assert.Equal(new[] { 0.3f, 1f }, lan.lanEntity.Select(e => e.bgImage.color.a));
		hidden.gameObject.SetActive(true);
		Assert.Equal("환영합니다! 첫 접속 보상입니다.", hidden.text);
	}

	static FlagSelectUI OpenFlags()
	{
		// Ninety-two slots, indexed by FlagCodeEnum value.
		return Scenes.Open<FlagSelectUI>("flagSelect", f => f.flagSelect = Enumerable.Range(0, 92)
			.Select(i => Scenes.Wire<FlagSelectSlot>(new GameObject("flag" + i))).ToArray());
	}

	[Fact]
	public void FlagPickedFromTheListIsShownAnnouncedAndKept()
	{
		Scenes.StartGame();
		FlagSelectUI flags = OpenFlags();
		string changed = null;
		SettingData.Instance.OnSettingChange.OnAction += what => changed = what;
		FlagSelectSlot kr = flags.flagSelect[(int)FlagCodeEnum.kr];
		// Before any pick, slot 0 is selected and shows "-".
		Assert.True(flags.flagSelect[0].selectBg.activeSelf);
		Assert.Equal("-", flags.flagSelect[0].flagText.text);

		kr.ButtonAct_select();

		// Picking a new flag raises OnSettingChange with "flagCode" and also sets the game
		// service's player flag.
		Assert.Equal("flagCode", changed);
		Assert.Equal("kr", SettingData.Instance.nationFlagCode);
		Assert.Equal("kr", GameServiceManager.Instance.playerInfo.flagCode);
		Assert.False(flags.flagSelect[0].selectBg.activeSelf);
		Assert.True(kr.selectBg.activeSelf);
		Assert.Equal("KR", kr.flagText.text);
		Assert.Equal("tex-flag-kr", kr.flagImage.sprite.name);
		changed = null;
		kr.ButtonAct_select();   // the same flag again changes nothing
		Assert.Null(changed);

		flags.gameObject.SetActive(false);
		Scenes.Relaunch();
		flags = OpenFlags();
		Assert.True(flags.flagSelect[(int)FlagCodeEnum.kr].selectBg.activeSelf);
		// Integer division comes first: 46 / 4 = 11, so the expected y is 11 × 104 = 1144.
		Assert.Equal(46 / 4 * 104f, flags.scrollAnchor.localPosition.y);
	}
}
