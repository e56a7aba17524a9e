/*
 * Checks the item and stage tables that DbMgr holds after a boot. It covers the boss reward
 * candidate list, read through reflection, the lookup from stage to boss row, and what crafting
 * yields for a recipe and for a mix that is not one. Random draws run after fixing
 * UnityEngine.Random.seed, so every run draws the same sequence.
 */
using System.Collections.Generic;
using System.Reflection;
using Xunit;

public class DbRuleTests : GameTest
{
	/// <summary>
	/// Items that may appear neither as a boss reward nor as a random craft result; both tests
	/// check every candidate or result against this array.
	/// </summary>
	static readonly ITEM_ID[] s_not_dropped = { ITEM_ID.Equip_Crown, ITEM_ID.Equip_Gun, ITEM_ID.Quest_Flyingghost, ITEM_ID.Quest_Goldbars };

	[Fact]
	public void BossDropsEachRarityZeroOrOneEquipOrQuestItemAlikeOrNothing()
	{
		Boot();
		DbMgr db = Find<DbMgr>();
		var l = (List<ProportionValue<ITEM_ID>>)typeof(DbMgr)
			.GetField("m_l_equip_quest_item_candidates", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(db);
		// 34 droppable items at 0.0265 each sum to 0.901, and the closing NONE entry takes 0.099,
		// so the proportions add to exactly 1.0.
		Assert.Equal(35, l.Count);
		Assert.Equal(ITEM_ID.NONE, l[34].Value);
		double sum = 0;
		foreach (ProportionValue<ITEM_ID> pv in l)
		{
			Assert.Equal(pv.Value == ITEM_ID.NONE ? 0.099 : 0.0265, pv.Proportion, 6);
			Assert.DoesNotContain(pv.Value, s_not_dropped);
			sum += pv.Proportion;
		}
		Assert.Equal(1.0, sum, 9);

		UnityEngine.Random.seed = 7;
		var seen = new HashSet<ITEM_ID>();
		ITEM_ID id = ITEM_ID.NONE;
		int cnt = 0;
		for (int i = 0; i < 5000; i++)
		{
			db.GetRandomBossRewardItem(30, ref id, ref cnt);
			seen.Add(id);
		}
		// All 35 candidates, NONE included, must turn up within 5000 draws, which shows that each
		// one can be drawn.
		Assert.Equal(35, seen.Count);
	}

	[Fact]
	public void StageRowIsTheFirstBossStageAtOrPastTheStage()
	{
		Boot();
		DbMgr db = Find<DbMgr>();
		// Each pair is a stage number and the boss stage of its row. Stage 31 lies past the last
		// boss stage, 30, and gets that last row.
		int[][] cases = { new[] { 1, 3 }, new[] { 3, 3 }, new[] { 4, 6 }, new[] { 11, 15 }, new[] { 30, 30 }, new[] { 31, 30 } };
		foreach (int[] c in cases)
			Assert.Equal(c[1], db.GetStageDataRow(c[0]).n_boss_stage_num);
		Assert.Equal(11, db.GetStageDataRow(99).n_boss_char_id);
		Assert.Equal(0, db.GetPrevBossStageNum(3));
		Assert.Equal(3, db.GetPrevBossStageNum(4));
		Assert.True(db.IsLastBossStage(30));
	}

	[Fact]
	public void CraftFollowsARecipeInAnyOrderElseAnyDroppableItem()
	{
		Boot();
		DbMgr db = Find<DbMgr>();
		GlobalApp app = Find<GlobalApp>();
		Assert.Equal(ITEM_ID.Equip_Sword, db.GetCraftedItem());

		foreach (ITEM_ID i in new[] { ITEM_ID.Quest_Letter, ITEM_ID.Quest_Coin, ITEM_ID.Quest_Locker })
			app.PutCraftSlot(3, app.AddOwnObjectItem(i));
		Assert.Equal(ITEM_ID.Quest_Goldkey, db.GetCraftedItem());
		app.ClearCraftSlot();

		foreach (ITEM_ID i in new[] { ITEM_ID.Quest_Watch, ITEM_ID.Quest_Beer, ITEM_ID.Equip_Pda })
			app.PutCraftSlot(3, app.AddOwnObjectItem(i, 5));
		UnityEngine.Random.seed = 3;
		var seen = new HashSet<ITEM_ID>();
		for (int i = 0; i < 3000; i++)
		{
			ITEM_ID id = db.GetCraftedItem();
			Assert.DoesNotContain(id, s_not_dropped);
			Assert.Contains(db.GetItemType(id), new[] { ITEM_TYPE.Equip, ITEM_TYPE.Quest });
			seen.Add(id);
			int lv = db.GetCraftedItemLevel();
			Assert.InRange(lv, 5, 14);
		}
		// 34 is the candidate list without NONE: a mix that is no recipe produced every droppable
		// item, and no draw returned NONE.
		Assert.Equal(34, seen.Count);
	}
}
