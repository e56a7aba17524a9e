/*
 * Boots the game into a battle stage and checks its combat rules: stat sums and their caps, damage
 * and healing, kill rewards, target choice, the last boss and loot pickup. Every test enters
 * through EnterStage and ends with NoErrors. Run takes command strings such as tap, wait and show,
 * and the panel and state assertions search the text that show returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleRuleTests : GameTest
{
	GlobalApp m_ga;
	FieldCharacterMgr m_fcm;

	/// <summary>
	/// Sets the first list item to start the stage after n_after, taps it, then polls in 0.1 s
	/// waits until the field manager has a player. If no player ever appears, it never returns.
	/// </summary>
	FieldCharacterSystem EnterStage(int n_after)
	{
		BootToLobby();
		m_ga = Find<GlobalApp>();
		m_ga.m_lsd.n_tutorial_user_touch_attack = 0;
		Run("tap btn_adventure");
		Find<StageListScrollItem>().m_n_start_stage_num = n_after;
		Run("tap sitem_stage_list_0");
		m_fcm = Find<FieldCharacterMgr>();
		while (m_fcm.m_player == null)
			Run("wait 0.1");
		return m_fcm.m_player.GetComponent<FieldCharacterSystem>();
	}

	static FieldCharacterSystem Fcs(GameObject go)
	{
		return go.GetComponent<FieldCharacterSystem>();
	}

	[Fact]
	public void DamageDefenceAvoidanceCriticalAndDeathFollowTheStatRules()
	{
		FieldCharacterSystem player = EnterStage(0);
		// Level 1 from the base row: 80 + 6.6, 15 + 1.32, 800 + 66; rates are hundredths, capped at 50.
		Assert.Equal(86, player.GetApSum());
		Assert.Equal(16, player.GetDpSum());
		Assert.Equal(866, player.GetHpMaxSum());
		Assert.Equal(5, player.GetCprSum());
		Assert.Equal(3, player.GetAvoidanceRateSum());
		// The raw fields are set far past the cap and the sums still read 50, so the cap is
		// applied when the sum is read, not when the field is set.
		player.m_n_cpr = player.m_n_avoidance_rate = 100000;
		Assert.Equal(50, player.GetCprSum());
		Assert.Equal(50, player.GetAvoidanceRateSum());

		// HP is raised so that a hundred hits can't kill. A landed plain hit of 17 against the DP
		// sum of 16 deals 1, and a dodge deals 0.
		player.m_n_hp = 1000000;
		// Half the hits miss: a hundred of them all landing or all missing would take odds of 2^-98.
		var l_dmg = Enumerable.Range(0, 100).Select(i => player.ApplyDamage(17)).ToList();
		Assert.Contains(0, l_dmg);
		Assert.Contains(1, l_dmg);

		player.m_n_avoidance_rate = 0;
		player.m_n_hp = 500;
		// With dodging off, 56 minus the DP sum of 16 gives 40. A hit of 10 is below the defence
		// yet still deals the floor of 1. With the third argument true, the full 10 lands and
		// defence is not subtracted.
		Assert.Equal(40, player.ApplyDamage(56));
		Assert.Equal(1, player.ApplyDamage(10));
		Assert.Equal(10, player.ApplyDamage(10, false, true));
		// HP is now 500 - 40 - 1 - 10 = 449, so healing 1000 stops at the HP max of 866.
		player.Heal(1000);
		Assert.Equal(866, player.m_n_hp);

		FieldCharacterSystem enemy = Fcs(m_fcm.m_l_active_enemies[0]);
		// Dodging is off so the lethal hit lands. The kill alone adds 5 to 9 reward gold, and the
		// die event sent afterwards adds nothing more.
		enemy.m_n_avoidance_rate = 0;
		int gold = m_ga.m_n_cur_reward_gold;
		enemy.ApplyDamage(100000);
		Assert.False(enemy.IsAlive());
		int wanted = m_ga.m_n_cur_reward_gold - gold;
		Assert.InRange(wanted, 5, 9);
		enemy.SendDieEvent();
		Assert.Equal(gold + wanted, (int)m_ga.m_n_cur_reward_gold);

		player.SendDieEvent();
		Run("wait 3.2");
		Assert.Contains("panel pnl_revive_choose", Run("show"));
		NoErrors();
	}

	[Fact]
	public void TargetsAreTheClosestLiveFoeAndAChaseKeepsItsLiveTarget()
	{
		FieldCharacterSystem player = EnterStage(0);
		GameObject[] e = m_fcm.m_l_active_enemies.ToArray();
		// Enemies 0, 1 and 2 go 3, 2 and 1 units right of the player, so e[2] is the nearest. From
		// e[0], the nearest foe is the player.
		for (int i = 0; i < 3; i++)
			e[i].transform.position = player.transform.position + new Vector3(3f - i, 0f, 0f);
		Assert.Same(e[2], m_fcm.GetClosestOtherSideChar(player));
		Assert.Same(player.gameObject, m_fcm.GetClosestOtherSideChar(Fcs(e[0])));

		ChaseBound cb = player.GetComponentInChildren<ChaseBound>();
		// Candidates skip duplicates and null, so four adds leave two. With the destination as
		// Close leaves it, the target is e[1]. A live destination that is set then wins.
		cb.Close();
		cb.m_go_src = player.gameObject;
		cb.AddCandidate(e[1]);
		cb.AddCandidate(e[0]);
		cb.AddCandidate(e[1]);
		cb.AddCandidate(null);
		Assert.Equal(2, cb.m_l_candidates.Count);
		Assert.Same(e[1], cb.GetTarget());
		cb.m_go_dst = e[0];
		Assert.Same(e[0], cb.GetTarget());
		cb.m_go_dst = e[1];

		// As foes die, the choices move to live ones. With destination e[1] dead, the chase falls
		// back to candidate e[0]. With all three dead, both queries give null.
		Fcs(e[2]).SendDieEvent();
		Assert.Same(e[1], m_fcm.GetClosestOtherSideChar(player));
		Fcs(e[1]).SendDieEvent();
		Assert.Same(e[0], cb.GetTarget());
		Fcs(e[0]).SendDieEvent();
		Assert.Null(cb.GetTarget());
		Assert.Null(m_fcm.GetClosestOtherSideChar(player));
		NoErrors();
	}

	[Fact]
	public void TheLastBossTakesEveryEnemyDownAndTheRunEndsInTheEpilogue()
	{
		EnterStage(29).m_n_hp = 10000000;
		Assert.True(Find<StageMgr>().isBoss);
		System.Func<int> items = () => Enumerable.Range(1, 10).Sum(i => m_ga.GetOwnClassItemValue((ITEM_ID)i));
		int n_items = items(), n_others = m_fcm.m_l_active_enemies.Count - 1;

		// Killing the boss kills every active enemy and slows time to 0.3. Nine seconds later, the
		// story end state shows without the character HUD and time runs at 1 again.
		Fcs(m_fcm.GetCharacter(CHAR_ROLE.Boss)).SendDieEvent();
		Assert.All(m_fcm.m_l_active_enemies, go => Assert.False(go.IsCharacterAlive()));
		Assert.Equal(0.3f, Time.timeScale);
		Run("wait 9");
		string s = Run("show");
		Assert.Contains("state: StoryEndState", s);
		Assert.DoesNotContain("hud_char_info", s);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(m_ga.winLastBossStage);
		Assert.Equal(30, m_ga.userBestStageNum);
		long total = m_ga.userBestRewardGold;
		Assert.True(total > 3000);
		// The run's gold, and one or more for each loot roll: ten of the boss's, one of each other.
		Assert.True(items() >= n_items + total + 10 + n_others);
		Assert.Equal(0, (int)m_ga.m_n_cur_reward_gold);
		foreach (int n in new[] { 3, 15 })
		{
			m_ga.m_n_cur_stage_number = n;
			Assert.True(Find<StageMgr>().isBoss);
			m_ga.m_n_cur_stage_number = n + 1;
			Assert.False(Find<StageMgr>().isBoss);
		}
		NoErrors();
	}

	[Fact]
	public void LootIsCreditedOnPickupAndADealerPromptOpensTheStore()
	{
		FieldCharacterSystem player = EnterStage(0);
		// With the state machines stopped, the three drops land at the player. None is credited at
		// 0.9 s and all are by 1.2 s: gold and bombs as counts, the sword as a new entry at the
		// end of the object list.
		m_fcm.StopAllFSM();
		ItemMgr im = Find<ItemMgr>();
		int gold = m_ga.GetOwnClassItemValue(ITEM_ID.Wealth_Gold), objs = m_ga.m_lsd.l_own_object_items.Count;
		Vector3 v = player.transform.position;
		im.DropItem("item_treasure_chest", ITEM_ID.Wealth_Gold, 7, v);
		im.DropItem("item_treasure_chest", ITEM_ID.Consume_Bomb, 2, v);
		im.DropItem("item_treasure_chest", ITEM_ID.Equip_Sword, 1, v);
		Run("wait 0.9");
		Assert.Equal(gold, m_ga.GetOwnClassItemValue(ITEM_ID.Wealth_Gold));
		Run("wait 0.3");
		Assert.Equal(gold + 7, m_ga.GetOwnClassItemValue(ITEM_ID.Wealth_Gold));
		Assert.Equal(2, m_ga.GetOwnClassItemValue(ITEM_ID.Consume_Bomb));
		Assert.Equal(ITEM_ID.Equip_Sword, m_ga.m_lsd.l_own_object_items[objs].item_id);

		// With the state machines running again, the cart drop opens the store and pauses the
		// player's state machine. The back button resumes it and returns to the battle panel.
		m_fcm.StartAllFSM();
		im.DropItem("item_treasure_chest", ITEM_ID.Prompt_Cart, 1, v);
		Run("wait 1.2");
		Assert.Contains("panel pnl_store", Run("show"));
		var fsm = player.GetComponent<NodeCanvas.StateMachines.FSMOwner>();
		Assert.False(fsm.isRunning);
		Run("tap btn_back");
		Assert.True(fsm.isRunning);
		Assert.Contains("panel pnl_stage_battle", Run("show"));
		NoErrors();
	}
}
