/*
 * Drives the intro screen through typed commands: play, the prologue and epilogue replays, the
 * sign-in buttons for the leaderboard and achievements, and the data reset. BootToIntro goes past
 * the prologue that a fresh save shows first, so each test starts on the intro panel.
 */
using Xunit;

public class IntroTests : GameTest
{
	void BootToIntro()
	{
		Boot();
		Run("tap btn_home");
		Run("wait 1");
	}

	[Fact]
	public void PlayShowsTheLoadingScreenThenTheLobby()
	{
		BootToIntro();
		Run("tap btn_play");
		string s = Run("show");
		Assert.Contains("(loading screen)", s);
		// While the loading screen is up, the test expects a second play tap to be refused.
		Assert.Contains("refused", Run("tap btn_play"));

		Run("wait 4");
		s = Run("show");
		Assert.Contains("state: LobbyState", s);
		Assert.DoesNotContain("(loading screen)", s);
		Assert.DoesNotContain("pnl_intro", s);
		Assert.Contains("panel pnl_lobby_home", s);
		Assert.True(Find<GlobalApp>().inputEnabled);
		NoErrors();
	}

	[Fact]
	public void StoryScreensReplayAndHomeReturnsToThePreviousState()
	{
		BootToIntro();
		Assert.DoesNotContain("Epilogue", Run("show"));
		Run("tap btn_prologue");
		Assert.Contains("panel pnl_story_begin", Run("show"));
		Assert.Equal(GAME_STATE_TYPE.StoryBeginState, Find<GameStateMgr>().CurState);
		Run("tap btn_home");
		Assert.Contains("panel pnl_intro", Run("show"));
		Assert.Equal(GAME_STATE_TYPE.IntroState, Find<GameStateMgr>().CurState);

		// The epilogue button appears only once the last boss stage has been won. The flag is set
		// on the live object, and a reboot on the same save then shows the button.
		Find<GlobalApp>().winLastBossStage = true;
		Boot();
		Assert.Contains("Epilogue", Run("show"));
		Run("tap btn_epilogue");
		string s = Run("show");
		Assert.Contains("state: StoryEndState", s);
		Assert.Contains("panel pnl_story_end", s);
		Assert.True(Find<GlobalApp>().seenEpillogueFirstPlay);
		Run("tap btn_home");
		s = Run("show");
		Assert.Contains("state: IntroState", s);
		Assert.Contains("panel pnl_intro", s);
		Assert.DoesNotContain("pnl_story_end", s);
		NoErrors();
	}

	[Fact]
	public void GooglePlaySignInEnablesLeaderboardAndAchievements()
	{
		// The connection state and the request log are reset first, so no connection or request
		// from earlier work is left behind.
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		GooglePlayManager.instance.requests.Clear();
		BootToIntro();
		Assert.Contains("btn_gplaysvc_login | btn_leader_board (off) | btn_achievements (off)", Run("show"));
		Run("tap btn_leader_board");
		// Tapping the leaderboard while signed out sends no request.
		Assert.Empty(GooglePlayManager.instance.requests);

		Run("tap btn_gplaysvc_login");
		Assert.Contains("btn_gplaysvc_logout | btn_leader_board | btn_achievements |", Run("show"));
		Run("tap btn_leader_board");
		Run("tap btn_achievements");
		Assert.Equal(new[] { "ShowLeaderBoardsUI", "ShowAchievementsUI" }, GooglePlayManager.instance.requests);

		Run("tap btn_gplaysvc_logout");
		Assert.Contains("btn_gplaysvc_login | btn_leader_board (off)", Run("show"));
		Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.state);
		NoErrors();
	}

	[Fact]
	public void InitGameDataResetsTheSaveOnlyAfterYes()
	{
		BootToLobby();
		Run("tap btn_intro");
		Run("wait 1");
		Run("tap btn_initgame");
		Assert.Contains("dialog dlg_popup: Reset all game data?", Run("show"));
		Run("tap btn_dlg_no");
		GlobalApp app = Find<GlobalApp>();
		// Answering no keeps the 55 diamonds of the first-play reward.
		Assert.Equal(55, app.GetOwnClassItemValue(ITEM_ID.Wealth_Diamond));

		Run("tap btn_initgame");
		Run("tap btn_dlg_yes");
		Assert.Contains("notice notice: Game data has been reset.", Run("show"));
		Assert.Equal(0, app.GetOwnClassItemValue(ITEM_ID.Wealth_Diamond));
		Assert.False(app.rewardedFirstPlay);

		// After the reset, a reboot starts with the prologue again, so the seen flag was cleared
		// in the save as well.
		Boot();
		Assert.Contains("state: StoryBeginState", Run("show"));
		Assert.Equal(0, Find<GlobalApp>().GetOwnClassItemValue(ITEM_ID.Wealth_Diamond));
		NoErrors();
	}
}
