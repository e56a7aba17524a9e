/*
 * Plays a first stage through the UI, from the stage list through touch and auto combat to the win
 * and its loot, then uses each consumable item button. The tests read state from GlobalApp,
 * FieldCharacterMgr and the text that Run("show") returns, and each test ends with NoErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
	GlobalApp m_ga;
	FieldCharacterMgr m_fcm;

	/// <summary>Gold, bluestar, diamond and consumables: each loot roll adds one or more.</summary>
	int ClassItems()
	{
		return Enumerable.Range(1, 10).Sum(i => m_ga.GetOwnClassItemValue((ITEM_ID)i));
	}

	/// <summary>Plays the stage after n_after from the stage list; returns the list.</summary>
	string EnterStage(int n_after)
	{
		BootToLobby();
		m_ga = Find<GlobalApp>();
		m_ga.m_lsd.n_tutorial_user_touch_attack = 0;
		Run("tap btn_adventure");
		Find<StageListScrollItem>().m_n_start_stage_num = n_after;
		string s = Run("show");
		Run("tap sitem_stage_list_0");
		// This is a fixed 2 s wait, not a poll for the player, and the field manager is only read
		// after it.
		Run("wait 2");
		m_fcm = Find<FieldCharacterMgr>();
		return s;
	}

	[Fact]
	public void StageListStartsABattleThatIsFoughtByTouchAndAutoThenWonAndLooted()
	{
		string s = EnterStage(0);
		// With n_after 0, the list holds only Chapter 1 and its single item.
		Assert.Contains("panel pnl_stage_list: Chapter 1 <sitem_stage_list_0> |", s);
		Assert.DoesNotContain("Chapter 2", s);
		s = Run("show");
		Assert.Contains("panel pnl_stage_battle: btn_go_pause_game | tbtn_auto | 1", s);
		Assert.Contains("field Player Heroine lv1", s);
		Assert.Equal(3, s.Split('\n').Count(l => l.StartsWith("field Enemy")));

		// A touch strikes an enemy within reach; its hit shows in the touch colour.
		m_fcm.m_l_active_enemies[0].transform.position = m_fcm.m_player.transform.position + Vector3.right * 0.5f;
		Run("click 10 10");
		Color touch = Find<DbMgr>().GetColor(ColorType.DamageUserTouch);
		Assert.Contains(Object.FindObjectsOfType<HUDText>(), h => h.entries.Any(e => e.color == touch));

		// Sums HP over allies and enemies; auto battle must lower the total within 5 s.
		System.Func<int> hp = () => m_fcm.m_l_active_aliies.Concat(m_fcm.m_l_active_enemies).Sum(go => go.GetComponent<FieldCharacterSystem>().m_n_hp);
		int hp0 = hp();
		Run("tap tbtn_auto");
		Assert.True(m_ga.m_b_auto_battle);
		Run("wait 5");
		Assert.True(hp() < hp0);

		int items = ClassItems();
		m_fcm.KillAllEnemies();
		Run("wait 6");
		s = Run("show");
		// After the win, the battle panel shows auto still on ([x]) and stage 2. Reward gold is at
		// least 100 plus 5 for each of the three enemies (115), and each enemy adds at least one
		// class item.
		Assert.Contains("panel pnl_stage_battle: btn_go_pause_game | [x] tbtn_auto | 2", s);
		Assert.Equal(1, m_ga.userBestStageNum);
		Assert.True(m_ga.m_n_cur_reward_gold >= 100 + 3 * 5);
		Assert.True(ClassItems() >= items + 3);
		NoErrors();
	}

	[Fact]
	public void ItemButtonsActOnTheFieldTakeOneEachAndCoolDown()
	{
		EnterStage(0);
		var player = m_fcm.m_player.GetComponent<FieldCharacterSystem>();
		var enemies = m_fcm.m_l_active_enemies.Select(go => go.GetComponent<FieldCharacterSystem>()).ToList();
		// The state machines are stopped and every enemy gets 100000 HP and no dodging, so item
		// hits land, kill nothing and can be checked exactly.
		m_fcm.StopAllFSM();
		Run("wait 1");
		enemies.ForEach(e => { e.m_n_avoidance_rate = 0; e.m_n_hp = 100000; });
		System.Action<ITEM_ID, int> give = (id, n) => Find<GuiMgr>().UpdateItemCnt(id, m_ga.AddOwnClassItemValue(id, n));
		System.Func<ITEM_ID, string> use = id => Run("tap btn_consume_item_" + id);
		give(ITEM_ID.Consume_Heart, 2);
		for (var id = ITEM_ID.Consume_Bomb; id <= ITEM_ID.Consume_Callknight; id++)
			give(id, 1);
		int lv = m_ga.GetOwnClassItemLevel(ITEM_ID.Consume_Heart);

		player.m_n_hp = 1;
		use(ITEM_ID.Consume_Heart);
		// A heart heals 30 + lv percent of the 866 max in integer arithmetic. At lv 0 that is 1 +
		// 866 * 30 / 100 = 1 + 259 = 260.
		Assert.Equal(1 + 866 * (30 + lv) / 100, player.m_n_hp);
		Assert.Contains("Items | 1 <btn_consume_item_Consume_Heart> (off) | ", Run("show"));
		// A second tap while the button shows (off) spends nothing.
		use(ITEM_ID.Consume_Heart);
		Assert.Equal(1, m_ga.GetOwnClassItemValue(ITEM_ID.Consume_Heart));
		// one more picked up in the cooldown stays on its slot, still cooling down
		give(ITEM_ID.Consume_Heart, 1);
		Assert.Contains("Items | 2 <btn_consume_item_Consume_Heart> (off) | ", Run("show"));

		// The bomb hits every enemy with the AP sum at 300 + lv * 10, and lightning at 150 + lv *
		// 10. Each hit deals max(1, AP - DP), and HP is reset after each check.
		foreach (int ratio in new[] { 300, 150 })
		{
			int ap = player.GetApSum(ratio + lv * 10);
			use(ratio == 300 ? ITEM_ID.Consume_Bomb : ITEM_ID.Consume_Lightning);
			enemies.ForEach(e => { Assert.Equal(100000 - System.Math.Max(1, ap - e.GetDpSum()), e.m_n_hp); e.m_n_hp = 100000; });
		}

		give(ITEM_ID.Consume_Callmagician, 1);
		give(ITEM_ID.Consume_Callpriest, 1);
		foreach (string kind in new[] { "knight", "magician", "priest" })
		{
			// Each call item adds an ally whose prefab name starts with cha_ plus its kind, at
			// level 1 + lv.
			use((ITEM_ID)System.Enum.Parse(typeof(ITEM_ID), "Consume_Call" + kind));
			var ally = m_fcm.m_l_active_aliies.Last().GetComponent<FieldCharacterSystem>();
			Assert.StartsWith("cha_" + kind, ally.m_prf_name);
			Assert.Equal(1 + lv, ally.m_n_lv);
		}
		give(ITEM_ID.Consume_Limeheart, 1);
		player.m_n_hp = 1;
		use(ITEM_ID.Consume_Limeheart);
		Assert.Equal(866, player.m_n_hp);

		// a button opened again, as the pool hands it back, still takes one a tap
		Object.FindObjectsOfType<BtnConsumeItem>().Single(b => b.m_item_id == ITEM_ID.Consume_Heart).Open(ITEM_ID.Consume_Heart, 2);
		// Each 3.5 s wait lets the cooldown pass, so each tap takes one (2, then 1, then 0). At 0
		// the slot list is empty.
		Run("wait 3.5");
		use(ITEM_ID.Consume_Heart);
		Assert.Equal(1, m_ga.GetOwnClassItemValue(ITEM_ID.Consume_Heart));
		Run("wait 3.5");
		use(ITEM_ID.Consume_Heart);
		Assert.Equal(0, m_ga.GetOwnClassItemValue(ITEM_ID.Consume_Heart));
		Assert.Empty(m_ga.m_lsd.l_consume_item_slots);
		NoErrors();
	}
}
