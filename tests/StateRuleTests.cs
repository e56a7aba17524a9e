/*
 * Exercises GameStateMgr's history stack directly, along with the locale lookup and its fallback
 * and a full save and reload of LocalSaveDataObscured. The history array reads top first, so the
 * current state is element 0 and None sits at the bottom.
 */
using System;
using System.Linq;
using Xunit;

public class StateRuleTests : GameTest
{
	[Fact]
	public void StateHistoryPopsOnForwardAndStepsBack()
	{
		Boot();
		GameStateMgr gsm = Find<GameStateMgr>();
		// the prologue sits on the intro, which sits on None
		Assert.Equal(new[] { GAME_STATE_TYPE.StoryBeginState, GAME_STATE_TYPE.IntroState, GAME_STATE_TYPE.None }, gsm.m_state_history.ToArray());
		gsm.BackwardState();
		// Going back from the prologue leaves Intro on top, and the forward then puts Lobby above
		// it.
		gsm.ForwardState(GAME_STATE_TYPE.LobbyState);
		Run("wait 1");

		// a forward with pop replaces the top (a stage retry), so one backward step skips it
		gsm.ForwardState(GAME_STATE_TYPE.StoryBeginState);
		gsm.ForwardState(GAME_STATE_TYPE.StoryEndState, true);
		Assert.Equal(new[] { GAME_STATE_TYPE.StoryEndState, GAME_STATE_TYPE.LobbyState, GAME_STATE_TYPE.IntroState, GAME_STATE_TYPE.None }, gsm.m_state_history.ToArray());
		gsm.BackwardState();
		Assert.Equal(GAME_STATE_TYPE.LobbyState, gsm.CurState);
		Assert.True(Find<GlobalApp>().inputEnabled);
		Run("wait 1");
		Assert.Contains("panel pnl_lobby_home", Run("show"));

		// going back to a state lower in the history leaves the ones above it and enters it
		gsm.ForwardState(GAME_STATE_TYPE.StoryBeginState);
		gsm.ForwardState(GAME_STATE_TYPE.StoryEndState);
		// GotoBackState removes StoryEnd and StoryBegin to reach the Lobby entry below them.
		gsm.GotoBackState(GAME_STATE_TYPE.LobbyState);
		Assert.Equal(GAME_STATE_TYPE.LobbyState, gsm.CurState);
		Assert.Equal(new[] { GAME_STATE_TYPE.LobbyState, GAME_STATE_TYPE.IntroState, GAME_STATE_TYPE.None }, gsm.m_state_history.ToArray());
		Run("wait 1");
		Assert.Contains("panel pnl_lobby_home", Run("show"));

		gsm.BackwardState();
		Assert.Equal(new[] { GAME_STATE_TYPE.IntroState, GAME_STATE_TYPE.None }, gsm.m_state_history.ToArray());
		Assert.Contains("panel pnl_intro", Run("show"));
		// back from the first state leaves it for None and gives input back
		gsm.BackwardState();
		Assert.Equal(GAME_STATE_TYPE.None, gsm.CurState);
		Assert.True(Find<GlobalApp>().inputEnabled);
		NoErrors();
	}

	[Fact]
	public void LocaleFallsBackToEnglishAndSwitchesLanguage()
	{
		Boot("--lang", "Chinese");
		LocaleMgr lm = Find<LocaleMgr>();
		Assert.Equal(LocaleMgr.LANG.chn, lm.m_lang);
		// No Chinese text is found for the title, so the English one is returned.
		Assert.Equal("Field Adventure", lm.Get("GAME_TITLE"));

		lm.SetLanguage("kor");
		Assert.Equal("필드 어드벤처", lm.Get("GAME_TITLE"));
		// An unknown key comes back as itself.
		Assert.Equal("NO_SUCH_KEY", lm.Get("NO_SUCH_KEY"));
		lm.SetLanguage("eng");
		// The English story text holds a real line break, not a backslash followed by n.
		Assert.Contains("silent.\nA girl", lm.Get("STORY_DESC_0"));
	}

	[Fact]
	public void SaveDataRoundTripKeepsEveryKindOfField()
	{
		Boot();
		GlobalApp app = Find<GlobalApp>();
		app.SetOwnClassItemValue(ITEM_ID.Wealth_Gold, 777);
		string uid = app.AddOwnObjectItem(ITEM_ID.Equip_Sword, 3);
		app.TakeOnEquipItem(uid);
		app.AddOwnObjectItem(ITEM_ID.Quest_Acorn);
		app.AddConsumeItemOnSlot(ITEM_ID.Consume_Bomb);
		// A value past the 32-bit range checks that the best reward keeps all 64 bits.
		app.m_lsd.n_best_reward_gold = 12345678901L;
		app.m_lsd.last_suspended_date_time = "2024-01-02 03:04:05";
		app.bgmAudioVol = 0.25f;

		// A fresh object loading from disk shows what the setters above wrote, with no explicit
		// save call in between.
		LocalSaveDataObscured l = new LocalSaveDataObscured();
		l.Load();
		// Class items are kept as one entry per ITEM_ID value, indexed by the enum's number.
		Assert.Equal(Enum.GetValues(typeof(ITEM_ID)).Length, l.l_own_class_items.Count);
		Assert.Equal(777, (int)l.l_own_class_items[(int)ITEM_ID.Wealth_Gold].n_cnt);
		Assert.Equal(ITEM_ID.Equip_Sword, l.l_equip_item_slots.Single().item_id);
		Assert.Equal(uid, l.l_equip_item_slots[0].uid);
		Assert.Equal(3, (int)l.l_equip_item_slots[0].n_lv);
		Assert.Equal(ITEM_ID.Quest_Acorn, l.l_own_object_items.Single().item_id);
		Assert.Equal(new[] { ITEM_ID.Consume_Bomb }, l.l_consume_item_slots);
		Assert.Equal(12345678901L, (long)l.n_best_reward_gold);
		Assert.Equal("2024-01-02 03:04:05", l.last_suspended_date_time);
		Assert.Equal(0.25f, (float)l.f_bgm_val);
		// The boot that played the prologue set the seen flag.
		Assert.True(l.b_seen_prologue_first_play);
		NoErrors();
	}
}
