/*
 * Enters the first stage and checks the in-battle pause, the revive choice after quitting, the
 * result screen's rewards and share bonus, and the quit-game prompts. EnterStage and QuitStage
 * give each test the same path into and out of a stage.
 */
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
	GlobalApp EnterStage()
	{
		BootToLobby();
		GlobalApp ga = Find<GlobalApp>();
		ga.m_lsd.n_tutorial_user_touch_attack = 0;
		Run("tap btn_adventure");
		Run("tap sitem_stage_list_0");
		Run("wait 2");
		return ga;
	}

	static void QuitStage()
	{
		Run("tap btn_go_pause_game");
		Run("tap btn_quitstage");
		Run("tap btn_dlg_yes");
		Run("wait 2.5");
	}

	[Fact]
	public void PauseResumesAndALostStageRevivesForADiamond()
	{
		GlobalApp ga = EnterStage();
		var fsm = Find<FieldCharacterMgr>().m_player.GetComponent<NodeCanvas.StateMachines.FSMOwner>();
		Run("tap btn_go_pause_game");
		Assert.Contains("panel pnl_pause_game: Resume <btn_resumegame> | Quit Stage <btn_quitstage> | Quit Game <btn_quitgame>", Run("show"));
		// Pausing stops the player's state machine, and resuming restarts it.
		Assert.False(fsm.isRunning);
		Run("tap btn_resumegame");
		Assert.Contains("panel pnl_stage_battle", Run("show"));
		Assert.True(fsm.isRunning);

		int diamonds = ga.GetOwnClassItemValue(ITEM_ID.Wealth_Diamond);
		QuitStage();
		// With diamonds on hand, the revive offers the diamond choice and disables the store.
		Assert.Contains("panel pnl_revive_choose: btn_diamond | btn_store (off) | btn_cancel", Run("show"));
		Run("tap btn_diamond");
		Run("wait 2");
		Assert.Equal(diamonds - 1, ga.GetOwnClassItemValue(ITEM_ID.Wealth_Diamond));
		Assert.Contains("panel pnl_stage_battle: btn_go_pause_game | tbtn_auto | 1", Run("show"));
		// The revive puts the stage back into battle.
		Assert.Equal(StageState.BATTLE_RESULT.DOING, Find<StageState>().m_battle_result);

		ga.SetOwnClassItemValue(ITEM_ID.Wealth_Diamond, 0);
		QuitStage();
		// With no diamonds the choices flip: diamond off, store on.
		Assert.Contains("btn_diamond (off) | btn_store | btn_cancel", Run("show"));
		NoErrors();
	}

	[Fact]
	public void CancelShowsTheResultWithRewardBestTotalAndOneShareReward()
	{
		GlobalApp ga = EnterStage();
		Find<FieldCharacterMgr>().KillAllEnemies();
		Run("wait 6");
		// Killing every enemy and waiting clears stage 1, so stage 2 is current.
		Assert.Equal(2, (int)ga.m_n_cur_stage_number);
		QuitStage();
		// The payout on cancel is a tenth of the stage reward gold; the best reward and the gold
		// total both grow by it.
		int reward = (int)ga.m_n_cur_reward_gold / 10, gold = ga.GetOwnClassItemValue(ITEM_ID.Wealth_Gold);
		Assert.True(reward >= 10);

		Run("tap btn_cancel");
		Run("wait 3");
		string s = Run("show");
		Assert.Equal(gold + reward, ga.GetOwnClassItemValue(ITEM_ID.Wealth_Gold));
		Assert.Equal(reward, ga.userBestRewardGold);
		Assert.Contains("| BEST | " + reward + " | CURRENT | 0 | TOTAL | " + (gold + reward).ToString("n0") + " | Defeat", s);
		Assert.Contains("btn_home | btn_facebook | 100 <btn_facebook> |", s);

		AndroidSocialGate.shared.Clear();
		// Only the first share pays. The second share button, tapped after the first, records no
		// share and adds no gold.
		Run("tap btn_facebook");
		Run("tap btn_twitter");
		Run("wait 1.2");
		Assert.Equal(gold + reward + 100, ga.GetOwnClassItemValue(ITEM_ID.Wealth_Gold));
		Assert.Contains("facebook.katana", Assert.Single(AndroidSocialGate.shared));
		Assert.Contains("You got 100 gold!", Run("show"));

		// shown again, the screen can still be left and pays no second share
		Find<GuiMgr>().GotoPanel(GuiMgr.GAME_PANEL_TYPE.StageResult);
		Assert.Contains("btn_home | btn_facebook (off) |", Run("show"));
		Run("tap btn_home");
		Run("wait 2");
		Assert.Contains("state: LobbyState", Run("show"));
		// Leaving to the lobby clears the stage reward gold.
		Assert.Equal(0, (int)ga.m_n_cur_reward_gold);
		NoErrors();
	}

	[Fact]
	public void QuitGameAsksFirstFromEscapeAndFromPause()
	{
		EnterStage();
		Run("key Escape");
		Assert.Contains("dialog dlg_popup: Quit the game? | btn_dlg_yes | btn_dlg_no", Run("show"));
		Run("tap btn_dlg_no");
		Assert.DoesNotContain("dialog", Run("show"));
		Run("key Escape");
		Run("tap btn_dlg_yes");
		Assert.True(Engine.QuitRequested);

		Engine.QuitRequested = false;
		Run("tap btn_go_pause_game");
		Run("tap btn_quitgame");
		// From pause, the quit button only opens the prompt; quitting waits for yes.
		Assert.False(Engine.QuitRequested);
		Run("tap btn_dlg_yes");
		Assert.True(Engine.QuitRequested);
		NoErrors();
	}
}
