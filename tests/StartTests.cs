/*
 * Checks what a boot shows for a first or a later run, for a Korean system language, in tool mode
 * and with saved settings, each through the text of the show command.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstRunPlaysThePrologueAndALaterRunTheIntro()
	{
		Boot();
		Assert.Contains("state: StoryBeginState", Run("show"));
		Run("tap btn_home");
		Assert.Contains("state: IntroState", Run("show"));

		// The second boot on the same save skips the prologue, because the first run recorded it
		// as seen.
		Boot();
		Assert.Contains("state: IntroState", Run("show"));
		NoErrors();
	}

	[Fact]
	public void KoreanSystemLanguageShowsKoreanText()
	{
		Boot("--lang", "Korean");
		Assert.Equal(LocaleMgr.LANG.kor, Find<LocaleMgr>().m_lang);
		Assert.Contains("먼 옛날", Run("show"));
		Run("tap btn_home");
		string intro = Run("show");
		Assert.Contains("프롤로그 <btn_prologue> | 게임 데이터 초기화 <btn_initgame>", intro);
		Assert.DoesNotContain("Prologue", intro);
		NoErrors();
	}

	[Fact]
	public void ToolModeLoadsTheEmptyLevelAndSwapsMaps()
	{
		Boot("--tool");
		// Tool mode loads the empty level with no game state and offers map buttons.
		Assert.Equal("Empty", Application.loadedLevelName);
		string s = Run("show");
		Assert.Contains("state: None", s);
		Assert.Contains("test map: none", s);
		Assert.Contains("gui button: Load map1", s);

		Run("gui Load map1");
		Assert.Contains("test map: map_1(Clone)", Run("show"));
		Run("gui Load map2");
		Assert.Contains("test map: map_2(Clone)", Run("show"));
		// Loading a second map removes the first map's clone from the scene roots.
		Assert.DoesNotContain(Engine.RootObjects(), g => g.name == "map_1(Clone)");
		Run("gui Unload All");
		Assert.Contains("test map: none", Run("show"));
		Assert.DoesNotContain(Engine.RootObjects(), g => g.name == "map_2(Clone)");
		NoErrors();
	}

	[Fact]
	public void SaveDataPersistsAcrossRuns()
	{
		BootToLobby();
		Assert.Contains("diamond | 55", Run("show"));
		Find<GlobalApp>().AddOwnClassItemValue(ITEM_ID.Wealth_Gold, 1234);
		Run("tap btn_settings");
		Run("wait 1");
		Run("tap cbtn_sound");
		Assert.Contains("| Sound <cbtn_sound> |", Run("show"));

		RestartToLobby();
		string s = Run("show");
		// Gold is shown with a thousands separator.
		Assert.Contains("gold | 1,234", s);
		Assert.Contains("diamond | 55", s);
		Assert.DoesNotContain("welcome gift", s);
		Run("tap btn_settings");
		Run("wait 1");
		s = Run("show");
		Assert.Contains("| Sound <cbtn_sound> |", s);
		// Only sound was switched off, so music is still checked after the restart.
		Assert.Contains("[x] Music", s);
		Assert.False(Find<GlobalApp>().efxAudioOn);
		NoErrors();
	}
}
