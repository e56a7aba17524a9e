/*
 * Central game-data and balance lookup, run as a singleton component whose data tables are other
 * components on the same GameObject; each lookup fetches its table with GetComponent and searches
 * it in list order. Awake builds the in-memory state: level-threshold prefab name maps, two
 * weighted drop lists (boss and non-boss) and the damage text colors. The drop tables and the
 * crafting fallback depend on Awake having run. Character and item stat growth, upgrade costs and
 * sell prices are derived from one quadratic experience curve (GetExp) plus the stat row with id
 * 0. Other methods read player state from the GlobalApp singleton and text from LocaleMgr.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;

/// <summary>
/// Most lookups here return null when no row matches, because List.Find returns the default value.
/// Callers that read fields of the result must have a valid id.
/// </summary>
public class DbMgr : SingleTon<DbMgr>
{
    /// <summary>
    /// Maps a minimum level to a player prefab name. Keys are added in ascending order, and
    /// _GetPrefabNameRelativeLevel depends on reading them back in that order.
    /// </summary>
    Dictionary<int, string> m_d_player_prf_name;
    /// <summary>
    /// Knight, magician and priest prefab maps use the same scheme as the player map: the key is
    /// the first level at which that prefab applies.
    /// </summary>
    Dictionary<int, string> m_d_knight_prf_name;
    Dictionary<int, string> m_d_magician_prf_name;
    Dictionary<int, string> m_d_priest_prf_name;

    List<ProportionValue<ITEM_ID>> m_l_item_candidates = new List<ProportionValue<ITEM_ID>>(); // only for not boss rewards
    List<ProportionValue<ITEM_ID>> m_l_equip_quest_item_candidates = new List<ProportionValue<ITEM_ID>>(); // only for boss rewards

    List<ITEM_ID> m_l_equip_quest_items_rarity_0 = new List<ITEM_ID>(); // only for boss rewards

    /// <summary>
    /// Filled once in Awake with four entries; GetColor indexes this map directly.
    /// </summary>
    Dictionary<ColorType, Color> m_d_color_types = new Dictionary<ColorType, Color>();

    public DbMgr()
    {

    }

    /// <summary>
    /// Builds every lookup structure this class keeps. Other components can only ask for prefab
    /// names, random drops or colors after this has run.
    /// </summary>
    void Awake()
    {
        m_d_player_prf_name = new Dictionary<int, string>();

        m_d_player_prf_name.Add(1, "cha_f02_blazer_010_h");
        m_d_player_prf_name.Add(2, "cha_f02_blazer_000_h");
        m_d_player_prf_name.Add(3, "cha_f02_blazer_210_h");
        m_d_player_prf_name.Add(4, "cha_f02_blazer_200_h");
        m_d_player_prf_name.Add(5, "cha_f02_schoolwear_010_h");
        m_d_player_prf_name.Add(6, "cha_f02_schoolwear_000_h");
        m_d_player_prf_name.Add(7, "cha_f02_schoolwear_210_h");
        m_d_player_prf_name.Add(8, "cha_f02_schoolwear_220_h");
        m_d_player_prf_name.Add(9, "cha_f02_schoolwear_200_h");
        m_d_player_prf_name.Add(10, "cha_f02_uniform_00_h");
        m_d_player_prf_name.Add(20, "cha_f02_casualwear_00_h");
        m_d_player_prf_name.Add(30, "cha_f02_pajamas_00_h");
        m_d_player_prf_name.Add(40, "cha_f02_casualwear_10_h");
        m_d_player_prf_name.Add(50, "cha_f02_apron_00_h");
        m_d_player_prf_name.Add(60, "cha_f02_swimwear_10_h");
        m_d_player_prf_name.Add(70, "cha_f02_gymclothes_00_h");
        m_d_player_prf_name.Add(80, "cha_f02_swimwear_00_h");
        m_d_player_prf_name.Add(90, "cha_f02_swimwear_20_h");
        m_d_player_prf_name.Add(100, "cha_f02_leotard_01_h");
        m_d_player_prf_name.Add(110, "cha_f02_bathtowel_00_h");
        m_d_player_prf_name.Add(120, "cha_f02_leotard_00_h");
        m_d_player_prf_name.Add(130, "cha_f02_bathtowel_01_h");
        m_d_player_prf_name.Add(140, "cha_f02_bathtowel_02_h");
        m_d_player_prf_name.Add(150, "cha_f02_swimwear_30_h");

        m_d_knight_prf_name = new Dictionary<int, string>();

        m_d_knight_prf_name.Add(1, "cha_knight");
        m_d_knight_prf_name.Add(10, "cha_knight_2");
        m_d_knight_prf_name.Add(20, "cha_knight_3");
        m_d_knight_prf_name.Add(30, "cha_knight_4");
        m_d_knight_prf_name.Add(40, "cha_knight_5");
        m_d_knight_prf_name.Add(50, "cha_knight_6");
        m_d_knight_prf_name.Add(60, "cha_knight_7");
        m_d_knight_prf_name.Add(70, "cha_knight_8");

        m_d_magician_prf_name = new Dictionary<int, string>();

        m_d_magician_prf_name.Add(1, "cha_magician");
        m_d_magician_prf_name.Add(10, "cha_magician_2");
        m_d_magician_prf_name.Add(20, "cha_magician_3");
        m_d_magician_prf_name.Add(30, "cha_magician_4");
        m_d_magician_prf_name.Add(40, "cha_magician_5");
        m_d_magician_prf_name.Add(50, "cha_magician_6");
        m_d_magician_prf_name.Add(60, "cha_magician_7");
        m_d_magician_prf_name.Add(70, "cha_magician_8");

        m_d_priest_prf_name = new Dictionary<int, string>();

        m_d_priest_prf_name.Add(1, "cha_priest");
        m_d_priest_prf_name.Add(10, "cha_priest_2");
        m_d_priest_prf_name.Add(20, "cha_priest_3");
        m_d_priest_prf_name.Add(30, "cha_priest_4");
        m_d_priest_prf_name.Add(40, "cha_priest_5");
        m_d_priest_prf_name.Add(50, "cha_priest_6");
        m_d_priest_prf_name.Add(60, "cha_priest_7");
        m_d_priest_prf_name.Add(70, "cha_priest_8");

        // The weights of the non-boss list add up to 1.0: gold 0.80, heart 0.06, six consumables
        // at 0.02 each (0.12), bluestar 0.019 and diamond 0.001.
        m_l_item_candidates.Add(WeightedRandomChoose.Create<ITEM_ID>(80.0 / 100.0, ITEM_ID.Wealth_Gold));

        m_l_item_candidates.Add(WeightedRandomChoose.Create<ITEM_ID>(6.0 / 100.0, ITEM_ID.Consume_Heart));
        m_l_item_candidates.Add(WeightedRandomChoose.Create<ITEM_ID>(2.0 / 100.0, ITEM_ID.Consume_Bomb));
        m_l_item_candidates.Add(WeightedRandomChoose.Create<ITEM_ID>(2.0 / 100.0, ITEM_ID.Consume_Lightning));
        m_l_item_candidates.Add(WeightedRandomChoose.Create<ITEM_ID>(2.0 / 100.0, ITEM_ID.Consume_Callknight));
        m_l_item_candidates.Add(WeightedRandomChoose.Create<ITEM_ID>(2.0 / 100.0, ITEM_ID.Consume_Callmagician));
        m_l_item_candidates.Add(WeightedRandomChoose.Create<ITEM_ID>(2.0 / 100.0, ITEM_ID.Consume_Callpriest));
        m_l_item_candidates.Add(WeightedRandomChoose.Create<ITEM_ID>(2.0 / 100.0, ITEM_ID.Consume_Limeheart));

        m_l_item_candidates.Add(WeightedRandomChoose.Create<ITEM_ID>(1.9 / 100.0, ITEM_ID.Wealth_Bluestar));

        m_l_item_candidates.Add(WeightedRandomChoose.Create<ITEM_ID>(0.1 / 100.0, ITEM_ID.Wealth_Diamond));

        // Both registration calls read the same ItemDataTable with the same filter. The first
        // turns the matching items into weighted boss drops, and the second keeps the plain id
        // list that GetCraftedItem uses.
        RegisterEquipQuestDropProb(m_l_equip_quest_item_candidates);
        RegisterEquipQuestRarityZeroItem();

        m_d_color_types.Add(ColorType.DamageNormal, Color.white);
        m_d_color_types.Add(ColorType.DamageCritical, new Color(255 / 255f, 36 / 255f, 72 / 255f));
        m_d_color_types.Add(ColorType.DamageMiss, new Color(200 / 255f, 255 / 255f, 47 / 255f));
        m_d_color_types.Add(ColorType.DamageUserTouch, new Color(255 / 255f, 225 / 255f, 175 / 255f));
    }

    /// <summary>
    /// Collects the id of each Equip or Quest row with rarity 0 or 1, in table order.
    /// GetCraftedItem picks from this list when no recipe matches.
    /// </summary>
    void RegisterEquipQuestRarityZeroItem()
    {
        var tb_ItemDataTable = this.gameObject.GetComponent<ItemDataTable>();
        foreach (ItemDataRow row in tb_ItemDataTable.items)
        {
            if (row.n_type != ITEM_TYPE.Equip && row.n_type != ITEM_TYPE.Quest) continue;
            if (row.n_rarity > 1) continue;
            m_l_equip_quest_items_rarity_0.Add(row.n_id);
        }

        Debug.Log("RegisterEquipQuestRarityZeroItem, cnt: " + m_l_equip_quest_items_rarity_0.Count);
    }

    /// <summary>
    /// Shares a 90% drop chance evenly among the Equip/Quest items with rarity at most 1, then
    /// gives the rest of the probability to ITEM_ID.NONE, meaning no drop. With 7 items, 0.9/7 =
    /// 0.128571… is rounded to 0.1286. The sum is 0.9002, so NONE gets 0.0998.
    /// </summary>
    void RegisterEquipQuestDropProb(List<ProportionValue<ITEM_ID>> l_equip_quest_item_candidates)
    {
        double f_prob_sum = 0.0;
        double f_unit_prob = 0.0;
        float f_drop_ratio = 90.0f / 100.0f;

        var tb_ItemDataTable = this.gameObject.GetComponent<ItemDataTable>();

        List<ITEM_ID> l_items = new List<ITEM_ID>();
        foreach (ItemDataRow row in tb_ItemDataTable.items)
        {
            if (row.n_type != ITEM_TYPE.Equip && row.n_type != ITEM_TYPE.Quest) continue;
            if (row.n_rarity > 1) continue;
            l_items.Add(row.n_id);
        }

        // The division is done in float before the cast to double, and the result is rounded to 4
        // decimals. Because of that rounding, the sum can land a little above or below 0.9; the
        // NONE entry added afterwards takes up the difference.
        f_unit_prob = Math.Round((double)(f_drop_ratio / l_items.Count), 4);
        for (int i = 0; i < l_items.Count; i++)
        {
            l_equip_quest_item_candidates.Add(WeightedRandomChoose.Create<ITEM_ID>(f_unit_prob, l_items[i]));
            f_prob_sum += f_unit_prob;

            Debug.Log("RegisterEquipQuestDropProb, name: " + l_items[i].ToString() + ", f_unit_prob: " + f_unit_prob);
        }

        // This entry makes the weights total exactly 1.0. GetRandomBossRewardItem can therefore
        // return NONE.
        l_equip_quest_item_candidates.Add(WeightedRandomChoose.Create<ITEM_ID>(1.0 - f_prob_sum, ITEM_ID.NONE));
        Debug.Log("RegisterEquipQuestDropProb, f_sum: " + f_prob_sum);
    }

    public CharacterDataRow GetCharacterDataRow(int n_id)
    {
        var tb_CharacterDataTable = this.gameObject.GetComponent<CharacterDataTable>();
        return tb_CharacterDataTable.items.Find(item => item.n_id == n_id);
    }

    public CharStatBaseDataRow GetCharStatBaseDataRow(int n_id)
    {
        var tb_CharStatBaseDataTable = this.gameObject.GetComponent<CharStatBaseDataTable>();
        return tb_CharStatBaseDataTable.items.Find(item => item.n_id == n_id);
    }

    /// <summary>
    /// Converts a character id into its stat base id through the character table, then applies
    /// level growth. The character row has to exist.
    /// </summary>
    public CharStatBaseDataRow GetCharStatBaseDataRowByCharID(int n_char_id, int n_lv)
    {
        var n_stat_base_id = GetCharacterDataRow(n_char_id).n_stat_base_id;

        return GetLevelAppliedCharStatBaseDataRow(n_stat_base_id, n_lv);
    }


    /// <summary>
    /// Copies the table row into a new instance before changing it, so the shared table data keeps
    /// its base values. Each stat is then raised by its own level rule from the GetRel* methods.
    /// </summary>
    public CharStatBaseDataRow GetLevelAppliedCharStatBaseDataRow(int n_id, int n_lv)
    {
        var tb_CharStatBaseDataTable = this.gameObject.GetComponent<CharStatBaseDataTable>();

        CharStatBaseDataRow row_to_edit = new CharStatBaseDataRow();
        row_to_edit.Copy(tb_CharStatBaseDataTable.items.Find(item => item.n_id == n_id));

        row_to_edit.n_ap = GetRelStatAp(row_to_edit.n_ap, n_lv);
        row_to_edit.n_dp = GetRelStatDp(row_to_edit.n_dp, n_lv);
        row_to_edit.n_hp = GetRelStatHp(row_to_edit.n_hp, n_lv);
        row_to_edit.n_cpr = GetRelCriticalPowerRate(row_to_edit.n_cpr, n_lv);
        row_to_edit.n_ms = GetRelStatMoveSpeed(row_to_edit.n_ms, n_lv);
        row_to_edit.n_avoidance_rate = GetRelAvoidanceRate(row_to_edit.n_avoidance_rate, n_lv);

        return row_to_edit;
    }


    public SkillDataRow GetSkillDataRow(int n_id)
    {
        var tb_SkillDataTable = this.gameObject.GetComponent<SkillDataTable>();
        return tb_SkillDataTable.items.Find(item => item.n_id == n_id);
    }

    /// <summary>
    /// Returns the first row, in table order, whose boss stage number is at or beyond the requested
    /// stage. For example, with boss stages 10, 20 and 30, stage 15 returns the row for 20. Stage
    /// 35 matches nothing and falls back to the last row.
    /// </summary>
    public StageDataRow GetStageDataRow(int n_stage_num)
    {
        var tb_StageDataTable = this.gameObject.GetComponent<StageDataTable>();
        var stageDataRow = tb_StageDataTable.items.Find(item => item.n_boss_stage_num >= n_stage_num);

        if (stageDataRow == null)
            return tb_StageDataTable.items[tb_StageDataTable.items.Count - 1];

        return stageDataRow;
    }

    /// <summary>
    /// Returns the boss stage number of the last row read before the first row at or beyond
    /// n_stage_num. With boss stages 10, 20 and 30, stage 15 gives 10. Stage 10, or any stage up to
    /// the first boss, gives 0.
    /// </summary>
    public int GetPrevBossStageNum(int n_stage_num)
    {
        var tb_StageDataTable = this.gameObject.GetComponent<StageDataTable>();
        int ret = 0;

        foreach (var item in tb_StageDataTable.items)
        {
            if (item.n_boss_stage_num >= n_stage_num) break;
            ret = item.n_boss_stage_num;
        }
        return ret;
    }

    public StoryDataRow GetStoryDataRow(int n_id)
    {
        var tb_StoryDataTable = this.gameObject.GetComponent<StoryDataTable>();
        return tb_StoryDataTable.items.Find(item => item.n_id == n_id);
    }

    /// <summary>
    /// Cumulative experience curve 99·n·(n+1). For example, level 10 gives 99·110 = 10890. Level-up
    /// costs, rarity-up costs and sell prices are all derived from this curve.
    /// </summary>
    int GetExp(int n_level)
    {
        return 99 * n_level * n_level + 99 * n_level;
    }

    /// <summary>
    /// The difference between consecutive GetExp values simplifies to 198·n. For example, level 5
    /// costs 990.
    /// </summary>
    public int GetCharLevelUpCost(int n_level)
    {
        int exS = GetExp(n_level);
        int exS1 = GetExp(n_level - 1);
        return exS - exS1;
    }

    /// <summary>
    /// Takes the curve difference at ten times the level, then uses integer division by 10000.
    /// Level 1 gives (10890 − 0)/10000 = 1. Level 2 gives (41580 − 10890)/10000 = 3. Level 0 costs
    /// nothing.
    /// </summary>
    public int GetCharRarityUpCost(int n_level)
    {
        if (n_level == 0)
        {
            return 0;
        }

        int exS = n_level * 10;
        int exS1 = (n_level - 1) * 10;
        int exF = GetExp(exS);
        int exF1 = GetExp(exS1);

        return (exF - exF1) / 10000;
    }

    /// <summary>
    /// Growth per level is 11% of the AP in stat row 0, and the bonus is truncated to an int after
    /// multiplying by the level. If row 0 has AP 100, level 3 adds 33. Row 0 is looked up again on
    /// every call.
    /// </summary>
    public int GetRelStatAp(int n_base, int n_level)
    {
        float n_copy_ap = SingleTon<DbMgr>.inst.GetCharStatBaseDataRow(0).n_ap;
        n_copy_ap *= 0.11f;
        return n_base + (int)(n_copy_ap * n_level);
    }
    /// <summary>
    /// Uses the same 11% of row 0 per level as AP, applied to DP.
    /// </summary>
    public int GetRelStatDp(int n_base, int n_level)
    {
        float n_copy_dp = SingleTon<DbMgr>.inst.GetCharStatBaseDataRow(0).n_dp;
        n_copy_dp *= 0.11f;
        return n_base + (int)(n_copy_dp * n_level);
    }

    /// <summary>
    /// Uses the same 11%-of-row-0 rule as AP, applied to HP. With row 0 HP 1000, each level adds
    /// 110.
    /// </summary>
    public int GetRelStatHp(int n_base, int n_level)
    {
        // 1랩 헤의 기초 정보로 계산합니다
        float n_copy_hp = SingleTon<DbMgr>.inst.GetCharStatBaseDataRow(0).n_hp;
        n_copy_hp *= 0.11f;
        return n_base + (int)(n_copy_hp * n_level);
    }

    /// <summary>
    /// Move speed grows by exactly 1 per level.
    /// </summary>
    public int GetRelStatMoveSpeed(int n_base, int n_level)
    {
        return n_base + n_level;
    }

    /// <summary>
    /// Adds a tenth of the level, truncated. Level 9 adds 0, level 10 adds 1, and level 25 adds 2.
    /// </summary>
    public int GetRelCriticalPowerRate(int n_base, int n_level)
    {
        return n_base + (int)(n_level * 0.1f);
    }

    /// <summary>
    /// Uses the same truncated tenth-of-level growth as critical power rate.
    /// </summary>
    public int GetRelAvoidanceRate(int n_base, int n_level)
    {
        return n_base + (int)(n_level * 0.1f);
    }

    public float GetItemRelStatAp(int n_base, int n_level)
    {
        // The base value is scaled to a quarter of the character growth
        // (0.11 × 0.25 = 2.75% of row 0 per level). The result stays fractional.
        float n_copy_ap = SingleTon<DbMgr>.inst.GetCharStatBaseDataRow(0).n_ap;
        n_copy_ap *= 0.11f;
        n_copy_ap *= 0.25f;
        return n_base + n_copy_ap * n_level;
    }

    /// <summary>
    /// Uses the same quarter-of-character-growth scale as item AP, applied to DP. The result keeps
    /// its fractional part.
    /// </summary>
    public float GetItemRelStatDp(int n_base, int n_level)
    {
        float n_copy_dp = SingleTon<DbMgr>.inst.GetCharStatBaseDataRow(0).n_dp;
        n_copy_dp *= 0.11f;
        n_copy_dp *= 0.25f;
        return n_base + n_copy_dp * n_level;
    }

    /// <summary>
    /// Item HP growth is 2.75% of row 0 HP per level. With row 0 HP 1000, each level adds 27.5.
    /// </summary>
    public float GetItemRelStatHp(int n_base, int n_level)
    {
        // 1랩 헤의 기초 정보로 계산합니다
        float n_copy_hp = SingleTon<DbMgr>.inst.GetCharStatBaseDataRow(0).n_hp;
        n_copy_hp *= 0.11f;
        n_copy_hp *= 0.25f;
        return n_base + n_copy_hp * n_level;
    }

    /// <summary>
    /// Move speed on items grows by 0.25 per level.
    /// </summary>
    public float GetItemRelStatMoveSpeed(int n_base, int n_level)
    {
        float n_copy = 0.25f;
        return n_base + n_copy * n_level;
    }

    /// <summary>
    /// Adds 25 raw units per level. GetEquipItemDesc scales these by 0.01 for display, so that is
    /// 0.25% per level; for example, base 500 at level 4 becomes 600, shown as 6.00%.
    /// </summary>
    public float GetItemRelCriticalPowerRate(int n_base, int n_level)
    {
        float n_copy = 25.0f;
        return n_base + n_copy * n_level;
    }

    /// <summary>
    /// Avoidance on items grows by the same 25 raw units per level as critical power rate.
    /// </summary>
    public float GetItemRelAvoidanceRate(int n_base, int n_level)
    {
        float n_copy = 25.0f;
        return n_base + n_copy * n_level;
    }

    /// <summary>
    /// Chase range on items grows by 0.25 per level.
    /// </summary>
    public float GetItemRelChaseRangeR(int n_base, int n_level)
    {
        float n_copy = 0.25f;
        return n_base + n_copy * n_level;
    }

    public int GetCharacterCnt()
    {
        var tb_CharacterDataTable = this.gameObject.GetComponent<CharacterDataTable>();
        return tb_CharacterDataTable.items.Count;
    }

    public int GetStoryDataCnt()
    {
        var tb_StoryDataTable = this.gameObject.GetComponent<StoryDataTable>();
        return tb_StoryDataTable.items.Count;
    }

    /// <summary>
    /// Unity's integer Random.Range leaves out its upper bound. Level 10 therefore gives 50 to 99
    /// gold, and level 0 gives Range(0, 0), which returns 0.
    /// </summary>
    public int GetRewardWantedGold(int n_level)
    {
        int n_value = n_level * 10;

        return UnityEngine.Random.Range(n_value / 2, n_value);
    }

    /// <summary>
    /// Walks the map and keeps the value of the last key at or below n_level, stopping at the first
    /// larger key. This works only because keys are enumerated in ascending order. For example,
    /// knight level 25 stops after key 20 and gives "cha_knight_3". Level 0 meets key 1 first and
    /// returns str_default unchanged.
    /// </summary>
    string _GetPrefabNameRelativeLevel(Dictionary<int, string> d, int n_level, string str_default)
    {
        String ret = str_default;

        foreach (KeyValuePair<int, string> item in d)
        {
            if (item.Key <= n_level)
                ret = item.Value;
            else
                break;
        }

        return ret;
    }

    /// <summary>
    /// The default passed here is the highest-level player entry. It is returned only when n_level
    /// is below 1.
    /// </summary>
    public string GetPlayerPrefabName(int n_level)
    {
        return _GetPrefabNameRelativeLevel(m_d_player_prf_name, n_level, "cha_f02_swimwear_30_h");
    }

    /// <summary>
    /// Gathers every player prefab unlocked at n_level, then picks a random one from all except the
    /// two most recent unlocks. At level 5, the list has 5 entries and indices 0 to 2 are possible.
    /// With only one or two entries, Range(0, 0) returns 0, the first entry.
    /// </summary>
    public string GetClonePlayerPrefabName(int n_level)
    {
        List<string> l = new List<string>();

        foreach (KeyValuePair<int, string> item in m_d_player_prf_name)
        {
            if (item.Key <= n_level)
                l.Add(item.Value);
            else
                break;
        }

        int n_tail_remove_cnt = Math.Max(0, l.Count - 2);

        return l[UnityEngine.Random.Range(0, n_tail_remove_cnt)];
    }

    public string GetKnightPrefabName(int n_level)
    {
        return _GetPrefabNameRelativeLevel(m_d_knight_prf_name, n_level, "cha_knight_8");
    }

    public string GetMagicianPrefabName(int n_level)
    {
        return _GetPrefabNameRelativeLevel(m_d_magician_prf_name, n_level, "cha_magician_8");
    }

    public string GetPriestPrefabName(int n_level)
    {
        return _GetPrefabNameRelativeLevel(m_d_priest_prf_name, n_level, "cha_priest_8");
    }

    /// <summary>
    /// Logs an error when the id is not in the shop table, but still returns the null result to the
    /// caller.
    /// </summary>
    public ShopItemDataRow GetShopItemDataRow(StorePanel.STORE_ITEM_ID n_id)
    {
        var tb_ShopItemDataTable = this.gameObject.GetComponent<ShopItemDataTable>();
        var data = tb_ShopItemDataTable.items.Find(item => item.n_id == n_id);

        if (data == null)
        {
            UnityEngine.Debug.LogError("Invalid ShopItemDataRow Item");
        }

        return data;
    }

    public ItemDataRow GetItemDataRow(ITEM_ID n_id)
    {
        var tb_ItemDataTable = this.gameObject.GetComponent<ItemDataTable>();
        var data = tb_ItemDataTable.items.Find(item => item.n_id == n_id);

        if (data == null)
        {
            UnityEngine.Debug.LogError("Invalid ItemDataRow Item");
        }

        return data;
    }

    /// <summary>
    /// The reward is gold scaled by the user's rarity: 100 per rarity point here, and 1000 per
    /// point for the welcome reward below.
    /// </summary>
    public void GetShareRewardItem(ref ITEM_ID item_type, ref int item_cnt)
    {
        item_type = ITEM_ID.Wealth_Gold;
        item_cnt = SingleTon<GlobalApp>.inst.userRarity * 100;
    }

    public void GetWelcomeRewardItem(ref ITEM_ID item_type, ref int item_cnt)
    {
        item_type = ITEM_ID.Wealth_Gold;
        item_cnt = 1000 * SingleTon<GlobalApp>.inst.userRarity;
    }

    /// <summary>
    /// Draws from the non-boss weighted list built in Awake. Gold pays three times the stage number
    /// (stage 12 gives 36); every other item pays 1.
    /// </summary>
    public void GetRandomRewardItem(int n_stage_num, ref ITEM_ID item_type, ref int item_cnt)
    {
        item_type = WeightedRandomChoose.ChooseByRandom<ITEM_ID>(m_l_item_candidates);
        switch (item_type)
        {
            case ITEM_ID.Wealth_Gold:
                item_cnt = n_stage_num * 3;
                break;

            default:
                item_cnt = 1;
                break;
        }
    }

    /// <summary>
    /// The draw can come back as ITEM_ID.NONE, which has about a 10% weight in the boss list.
    /// </summary>
    public void GetRandomBossRewardItem(int n_stage_num, ref ITEM_ID item_id, ref int item_cnt)
    {
        item_id = WeightedRandomChoose.ChooseByRandom<ITEM_ID>(m_l_equip_quest_item_candidates);
        item_cnt = 1;

        UnityEngine.Debug.Log("!!!!!!!!!!!!!!!!!! dropped item, " + item_id.ToString());
    }

    public int GetContinueReward(int n_stage_num)
    {
        return n_stage_num * 100;
    }

    /// <summary>
    /// Pays 10% of the reward, truncated; a reward of 95 gives 9.
    /// </summary>
    public int GetLoseReward(int n_reward)
    {
        return (int)(0.1f * n_reward);
    }

    /// <summary>
    /// Reads icon_name directly from the row, so the item id has to exist in the item table.
    /// </summary>
    public string GetIconItemSpriteName(ITEM_ID item_id)
    {
        var item_row = GetItemDataRow(item_id);
        return item_row.icon_name;
    }

    public string GetIconSkillSpriteName(string str_prf_name)
    {
        return "icon_" + str_prf_name.ToLower();
    }

    /// <summary>
    /// Cash, and any cost type not listed here, has no icon and returns an empty string.
    /// </summary>
    public string GetIconCostSpriteName(COST_ID cost_id)
    {
        string ret = string.Empty;

        if (cost_id == COST_ID.Cash)
            return string.Empty;

        if (cost_id == COST_ID.Diamond)
            return "icon_item_wealth_diamond";

        if (cost_id == COST_ID.Gold)
            return "icon_item_wealth_gold";

        return ret;
    }

    /// <summary>
    /// Unlike GetItemDataRow, this returns an empty string for an unknown id instead of null. A
    /// known id is resolved to localized text through its desc_locale key.
    /// </summary>
    public string GetConsumeItemDesc(ITEM_ID item_id)
    {
        var tb_ItemDataTable = this.gameObject.GetComponent<ItemDataTable>();
        var row = tb_ItemDataTable.items.Find(item => item.n_id == item_id);
        if (row == null)
        {
            Debug.LogError("There is no item have item_id, item_id : " + item_id.ToString());
            return string.Empty;
        }

        return SingleTon<LocaleMgr>.inst.Get(row.desc_locale);
    }

    /// <summary>
    /// Builds a handler name from the second underscore-separated part of the enum name. For
    /// example, Consume_Bomb gives "ConsumeItemUseHandleBomb". Names without an underscore log an
    /// error and return empty.
    /// </summary>
    public string GetConsumeItemUseHandleScriptName(ITEM_ID item_id)
    {
        string[] split = item_id.ToString().Split('_');
        if (split.Length < 2)
        {
            Debug.LogError("invalid item_id name, item_id : " + item_id.ToString());
            return string.Empty;
        }

        return "ConsumeItemUseHandle" + split[1];
    }

    /// <summary>
    /// The integer Range(1, 100) returns 1 to 99. A given n_percent is therefore true with chance
    /// n_percent/99; passing 1 gives about 1%.
    /// </summary>
    public bool GetProbOfPercent(int n_percent)
    {
        int n_number = UnityEngine.Random.Range(1, 100);
        return (n_number <= n_percent);
    }

    /// <summary>
    /// In TOOL mode, "Empty" is returned instead of "Lobby" as the level name to load.
    /// </summary>
    public string GetLobbyLevelName()
    {
        if (SingleTon<GlobalApp>.inst.m_app_mode == GlobalApp.APP_MODE.TOOL)
            return "Empty";
        return "Lobby";
    }

    /// <summary>
    /// Any role other than Player or Boss gets the third, green-tinted color.
    /// </summary>
    public Color GetRoleNameColor(CHAR_ROLE role)
    {
        if (role == CHAR_ROLE.Player)
            return new Color(1.0f, 0.88f, 0.69f);
        else if (role == CHAR_ROLE.Boss)
            return new Color(1.0f, 0.52f, 0.16f);
        else
            return new Color(0.67f, 1.0f, 0.16f);
    }

    /// <summary>
    /// Gold and bluestar rewards scale with user rarity (500 and 3 per point). Diamond, and any
    /// other item, gives 1.
    /// </summary>
    public int GetVideoPlayRewardItemValue(ITEM_ID item_id)
    {
        int n_value = 1;
        if (item_id == ITEM_ID.Wealth_Gold)
        {
            n_value = SingleTon<GlobalApp>.inst.userRarity * 500;
        }
        else if (item_id == ITEM_ID.Wealth_Bluestar)
        {
            n_value = SingleTon<GlobalApp>.inst.userRarity * 3;
        }
        else if (item_id == ITEM_ID.Wealth_Diamond)
        {
            n_value = 1;
        }

        return n_value;
    }

    public int GetActionRewardItemValue(ITEM_ID item_id)
    {
        int n_value = 1;
        if (item_id == ITEM_ID.Wealth_Gold)
        {
            n_value = 1000;
        }
        else if (item_id == ITEM_ID.Wealth_Bluestar)
        {
            n_value = 10;
        }
        else if (item_id == ITEM_ID.Wealth_Diamond)
        {
            n_value = 1;
        }

        return n_value;
    }

    /// <summary>
    /// Reads the item value of the matching "_2" shop entry for gold, bluestar or diamond. Any
    /// other item id gives 1.
    /// </summary>
    public int GetFirstPlayRewardDiamond(ITEM_ID item_id)
    {
        int n_value = 1;
        if (item_id == ITEM_ID.Wealth_Gold)
        {
            var row = GetShopItemDataRow(StorePanel.STORE_ITEM_ID.GOLD_2);
            n_value = row.n_item_value;
        }
        else if (item_id == ITEM_ID.Wealth_Bluestar)
        {
            var row = GetShopItemDataRow(StorePanel.STORE_ITEM_ID.BLUESTAR_2);
            n_value = row.n_item_value;
        }
        else if (item_id == ITEM_ID.Wealth_Diamond)
        {
            var row = GetShopItemDataRow(StorePanel.STORE_ITEM_ID.DIAMOND_2);
            n_value = row.n_item_value;
        }

        return n_value;
    }

    /// <summary>
    /// True only when the stage equals the boss stage of the last stage row.
    /// </summary>
    public bool IsLastBossStage(int n_stage_num)
    {
        var tb_StageDataTable = this.gameObject.GetComponent<StageDataTable>();
        var stageDataRow = tb_StageDataTable.items[tb_StageDataTable.items.Count - 1];

        return (stageDataRow.n_boss_stage_num == n_stage_num);
    }

    public bool IsCharUpgradeMax(int n_char_lv)
    {
        return (n_char_lv >= 159);
    }

    /// <summary>
    /// True whenever the level is a multiple of FieldCharacterSystem.LEVEL_PER_RARITY, level 0
    /// included. The debug log runs on every call.
    /// </summary>
    public bool IsCharRarityUpTime(int n_char_lv)
    {
        int n_mod = (n_char_lv % FieldCharacterSystem.LEVEL_PER_RARITY);
        Debug.Log("IsCharRarityUpTime, char_lv: " + n_char_lv + ", n_mod: " + n_mod);
        return n_mod == 0;
    }

    public string GetCharLevelString(int n_char_lv)
    {
        return n_char_lv.ToString();
    }

    // below api for item
    public int GetItemLevelUpCost(ITEM_ID item_id, int n_level)
    {
        int exS = GetExp(n_level);
        int exS1 = GetExp(n_level - 1);
        return (int)((exS - exS1) * 0.7f);
    }

    /// <summary>
    /// The 10000 division is integer and happens before the 0.7 factor. Level 2 gives 3 × 0.7 =
    /// 2.1, which becomes 2. Level 1 gives 0.7, which becomes 0.
    /// </summary>
    public int GetItemRarityUpCost(ITEM_ID item_id, int n_level)
    {
        if (n_level == 0)
        {
            return 0;
        }

        int exS = n_level * 10;
        int exS1 = (n_level - 1) * 10;
        int exF = GetExp(exS);
        int exF1 = GetExp(exS1);

        return (int)(((exF - exF1) / 10000) * 0.7f);
    }

    /// <summary>
    /// Reads the owned item by its unique id to get its item id and level, then prices it from the
    /// item table.
    /// </summary>
    public int GetItemSellGoldPrice(string item_uid)
    {
        ITEM_ID item_id = SingleTon<GlobalApp>.inst.GetOwnObjectItem(item_uid).item_id;
        int n_lv = SingleTon<GlobalApp>.inst.GetOwnObjectItem(item_uid).n_lv;
        return GetLevelAppliedItemDataSellPriceGold(item_id, n_lv);
    }

    public int GetItemSellBluestarPrice(string item_uid)
    {
        ITEM_ID item_id = SingleTon<GlobalApp>.inst.GetOwnObjectItem(item_uid).item_id;
        int n_lv = SingleTon<GlobalApp>.inst.GetOwnObjectItem(item_uid).n_lv;
        return GetLevelAppliedItemDataSellPriceBluestar(item_id, n_lv);
    }

    /// <summary>
    /// Items with rarity 2 or more start at (rarity − 1) × 10; rarity 3 starts at level 20. Rarity
    /// 0 or 1 starts at level 1.
    /// </summary>
    public int GetItemStartLevel(ITEM_ID item_id)
    {
        int n_level = 1;
        ItemDataRow item_data_row = GetItemDataRow(item_id);

        if (item_data_row.n_rarity > 1)
        {
            return (item_data_row.n_rarity - 1) * 10;
        }
        return n_level;
    }

    /// <summary>
    /// The "N" format gives a 32-digit hex GUID with no hyphens.
    /// </summary>
    public string GetItemUniqueId()
    {
        return System.Guid.NewGuid().ToString("N");
    }

    /// <summary>
    /// Rarity-up is offered at levels ending in 9 (9, 19, 29, …), one below each multiple of 10.
    /// </summary>
    public bool IsClassItemRarityUpTime(ITEM_ID item_id)
    {
        int n_lv = SingleTon<GlobalApp>.inst.GetOwnClassItemLevel(item_id);
        int n_mod = (n_lv % 10);
        return n_mod == 9;
    }

    public bool IsObjectItemRarityUpTime(string item_uid)
    {
        int n_lv = SingleTon<GlobalApp>.inst.GetOwnObjectItemLevel(item_uid);
        int n_mod = (n_lv % 10);
        return n_mod == 9;
    }

    /// <summary>
    /// Selling for gold is allowed only below level 79, which is the level IsItemUpgradeMax treats
    /// as the maximum.
    /// </summary>
    public bool IsObjectItemSellGoldTime(string item_uid)
    {
        int n_lv = SingleTon<GlobalApp>.inst.GetOwnObjectItemLevel(item_uid);

        return (n_lv < 79);
    }

    public bool IsItemUpgradeMax(int n_item_lv)
    {
        return (n_item_lv >= 79);
    }

    public string GetItemLevelString(int n_item_lv)
    {
        if (IsItemUpgradeMax(n_item_lv))
            return "MAX";

        return n_item_lv.ToString();
    }

    /// <summary>
    /// Puts the localized item name, a blank line, and the stat list from GetEquipItemDesc
    /// together.
    /// </summary>
    public string GetEquipItemNameDesc(ITEM_ID item_id, int n_item_lv)
    {
        ItemDataRow item_data_row = SingleTon<DbMgr>.inst.GetItemDataRow(item_id);

        string temp_name = SingleTon<LocaleMgr>.inst.Get(item_data_row.name);

        return temp_name + "\n\n" + GetEquipItemDesc(item_id, n_item_lv);
    }

    /// <summary>
    /// Lists only the stats whose base value in the item row is positive, with the level applied
    /// and two decimals. Critical power rate and avoidance are scaled by 0.01 and shown with a
    /// percent sign. Chase range is not listed here.
    /// </summary>
    public string GetEquipItemDesc(ITEM_ID item_id, int n_item_lv)
    {
        ItemDataRow item_data_row = SingleTon<DbMgr>.inst.GetItemDataRow(item_id);
        StringBuilder str_builder = new StringBuilder(SingleTon<LocaleMgr>.inst.Get("DESC_ITEM_EQUIP_CAPABILITY"));

        str_builder.Append("\n");
        if (item_data_row.n_ap > 0)
        {
            str_builder.Append(SingleTon<LocaleMgr>.inst.Get("AP"));
            str_builder.AppendFormat(": {0:0.00}\n", GetItemRelStatAp(item_data_row.n_ap, n_item_lv));
        }
        if (item_data_row.n_dp > 0)
        {
            str_builder.Append(SingleTon<LocaleMgr>.inst.Get("DP"));
            str_builder.AppendFormat(": {0:0.00}\n", GetItemRelStatDp(item_data_row.n_dp, n_item_lv));
        }
        if (item_data_row.n_hp > 0)
        {
            str_builder.Append(SingleTon<LocaleMgr>.inst.Get("HP"));
            str_builder.AppendFormat(": {0:0.00}\n", GetItemRelStatHp(item_data_row.n_hp, n_item_lv));
        }
        if (item_data_row.n_ms > 0)
        {
            str_builder.Append(SingleTon<LocaleMgr>.inst.Get("MoveSpeed"));
            str_builder.AppendFormat(": {0:0.00}\n", GetItemRelStatMoveSpeed(item_data_row.n_ms, n_item_lv));
        }
        if (item_data_row.n_cpr > 0)
        {
            str_builder.Append(SingleTon<LocaleMgr>.inst.Get("CriticalPowerRate"));
            str_builder.AppendFormat(": {0:0.00}%\n", GetValueScaled(GetItemRelCriticalPowerRate(item_data_row.n_cpr, n_item_lv)));
        }
        if (item_data_row.n_avoidance_rate > 0)
        {
            str_builder.Append(SingleTon<LocaleMgr>.inst.Get("AvoidanceRate"));
            str_builder.AppendFormat(": {0:0.00}%\n", GetValueScaled(GetItemRelAvoidanceRate(item_data_row.n_avoidance_rate, n_item_lv)));
        }

        return str_builder.ToString();
    }

    /// <summary>
    /// Unknown ids give ITEM_TYPE.NONE instead of throwing, though GetItemDataRow still logs an
    /// error.
    /// </summary>
    public ITEM_TYPE GetItemType(ITEM_ID item_id)
    {
        ItemDataRow row = SingleTon<DbMgr>.inst.GetItemDataRow(item_id);

        if (row == null)
            return ITEM_TYPE.NONE;

        return row.n_type;
    }

    public int GetTweakInt(int n_base)
    {
        return n_base;
    }

    /// <summary>
    /// Levels 1 to 8 each map to a star color. Any level outside that range falls back to
    /// "star_red", the same as level 8.
    /// </summary>
    public string GetIconStarSpriteName(int n_lv)
    {
        string ret = "star_red";

        switch (n_lv)
        {
            case 1: ret = "Star"; break;
            case 2: ret = "star_sky"; break;
            case 3: ret = "star_green"; break;
            case 4: ret = "star_blue"; break;
            case 5: ret = "star_yellow"; break;
            case 6: ret = "star_wine"; break;
            case 7: ret = "star_purple"; break;
            case 8: ret = "star_red"; break;
        }

        return ret;
    }

    /// <summary>
    /// With empty slots, the base level is 0. On a roughly 1-in-99 roll from GetProbOfPercent(1), 1
    /// to 9 levels are added, and the total is capped at 80.
    /// </summary>
    public int GetCraftedItemLevel()
    {
        int n_max = 0;

        // recipe 결과가 붙을 경우를 감안해서
        // slot에 기입된 아이템 레벨 중 max값을 구해 둠.
        foreach (var oi_item in SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots)
        {
            n_max = Math.Max(n_max, (int)oi_item.n_lv);
        }

        if (GetProbOfPercent(1))
        {
            int n_lvup = UnityEngine.Random.Range(1, 10);
            n_max = Math.Min(n_max + n_lvup, 80);
        }

        return n_max;
    }

    /// <summary>
    /// Crafting needs exactly three filled slots; otherwise the result is Equip_Sword. A recipe
    /// matches when each of its three ids appears somewhere among the slots, so slot order does not
    /// matter. The first matching recipe in table order wins. If none matches, a random id from the
    /// rarity-0/1 Equip/Quest list built in Awake is returned.
    /// </summary>
    public ITEM_ID GetCraftedItem()
    {
        ITEM_ID result_id = ITEM_ID.Equip_Sword;

        if (SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots.Count == 3)
        {
            var oi_item_1 = SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots[0];
            var oi_item_2 = SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots[1];
            var oi_item_3 = SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots[2];

            CraftDataTable tb_CraftDataTable = this.gameObject.GetComponent<CraftDataTable>();

            var d = tb_CraftDataTable.items.Find(item =>
                (
                (item.item_id_1 == oi_item_1.item_id || item.item_id_1 == oi_item_2.item_id || item.item_id_1 == oi_item_3.item_id)
                && (item.item_id_2 == oi_item_1.item_id || item.item_id_2 == oi_item_2.item_id || item.item_id_2 == oi_item_3.item_id)
                && (item.item_id_3 == oi_item_1.item_id || item.item_id_3 == oi_item_2.item_id || item.item_id_3 == oi_item_3.item_id)
                )
            );

            if (d != null)
                return d.item_id_crafted;
            else
                return SingleTon<DbMgr>.inst.m_l_equip_quest_items_rarity_0[UnityEngine.Random.Range(0, SingleTon<DbMgr>.inst.m_l_equip_quest_items_rarity_0.Count)];
        }
        else
        {
            return result_id;
        }
    }

    /// <summary>
    /// Picks a random point within f_walk_radius of v3_pos and snaps it to the navmesh. The search
    /// uses the same radius as its maximum distance and area mask 1. The sample's hit position is
    /// returned.
    /// </summary>
    public Vector3 GetNearNavMeshPos(Vector3 v3_pos, float f_walk_radius = 1.0f)
    {
        Vector3 finalPosition = UnityEngine.Random.insideUnitSphere * f_walk_radius;
        finalPosition += v3_pos;
        UnityEngine.NavMeshHit hit;
        UnityEngine.NavMesh.SamplePosition(finalPosition, out hit, f_walk_radius, 1);

        return hit.position;
    }

    /// <summary>
    /// Returns the item value of the first shop row whose store key is a suffix of str_key, or 0 if
    /// no row matches.
    /// </summary>
    public int GetItemValueWithStoreKey(string str_key)
    {
        int ret_value = 0;

        var tb_ShopItemDataTable = this.gameObject.GetComponent<ShopItemDataTable>();
        foreach (var row in tb_ShopItemDataTable.items)
        {
            if (str_key.EndsWith(row.astore_key))
            {
                ret_value = row.n_item_value;
                break;
            }
        }

        return ret_value;
    }

    /// <summary>
    /// Splits a level into rarity and progress within a 10-level band. Level 23 gives rarity 3 and
    /// progress 30. Level 20 gives rarity 2 and progress 100, so a full band is reported as
    /// complete instead of 0. Level 0 gives rarity 0 and progress 100.
    /// </summary>
    public float GetProgressForAchievement(int n_level, out int n_rarity)
    {
        float f_progress = 0f;
        int n_lv_segment = n_level / 10;
        int n_lv_rest = n_level % 10;
        n_rarity = n_lv_rest == 0 ? n_lv_segment : n_lv_segment + 1;
        f_progress = n_lv_rest == 0 ? 100 : n_lv_rest * 10;
        return f_progress;
    }

    /// <summary>
    /// Scales the base price by the experience curve, with a floor of 1. Base 5 at level 10 gives 5
    /// × 10890 / 1000 = 54 bluestar.
    /// </summary>
    public int GetLevelAppliedItemSellPriceBluestar(int n_base_price, int n_lv)
    {
        return Math.Max(1, n_base_price * GetExp(n_lv) / 1000);
    }

    /// <summary>
    /// Uses the same curve as the bluestar price but divides by 10 instead of 1000, so gold prices
    /// are 100 times larger. Base 5 at level 10 gives 5445 gold.
    /// </summary>
    public int GetLevelAppliedItemSellPriceGold(int n_base_price, int n_lv)
    {
        return Math.Max(1, n_base_price * GetExp(n_lv) / 10);
    }

    /// <summary>
    /// A stat with a zero or negative base in the item row returns 0 and gets no level growth. The
    /// other GetLevelAppliedItemData methods follow the same rule for their stat.
    /// </summary>
    public float GetLevelAppliedItemDataAp(ITEM_ID item_id, int n_lv)
    {
        ItemDataRow item_data_row = GetItemDataRow(item_id);

        if (item_data_row.n_ap > 0)
            return GetItemRelStatAp(item_data_row.n_ap, n_lv);

        return 0.0f;
    }

    public float GetLevelAppliedItemDataDp(ITEM_ID item_id, int n_lv)
    {
        ItemDataRow item_data_row = GetItemDataRow(item_id);

        if (item_data_row.n_dp > 0)
            return GetItemRelStatDp(item_data_row.n_dp, n_lv);

        return 0.0f;
    }

    public float GetLevelAppliedItemDataHp(ITEM_ID item_id, int n_lv)
    {
        ItemDataRow item_data_row = GetItemDataRow(item_id);

        if (item_data_row.n_hp > 0)
            return GetItemRelStatHp(item_data_row.n_hp, n_lv);

        return 0.0f;
    }

    public float GetLevelAppliedItemDataCpr(ITEM_ID item_id, int n_lv)
    {
        ItemDataRow item_data_row = GetItemDataRow(item_id);

        if (item_data_row.n_cpr > 0)
            return GetItemRelCriticalPowerRate(item_data_row.n_cpr, n_lv);

        return 0.0f;
    }

    public float GetLevelAppliedItemDataMs(ITEM_ID item_id, int n_lv)
    {
        ItemDataRow item_data_row = GetItemDataRow(item_id);

        if (item_data_row.n_ms > 0)
            return GetItemRelStatMoveSpeed(item_data_row.n_ms, n_lv);

        return 0.0f;
    }

    public float GetLevelAppliedItemDataAvoidanceRate(ITEM_ID item_id, int n_lv)
    {
        ItemDataRow item_data_row = GetItemDataRow(item_id);

        if (item_data_row.n_avoidance_rate > 0)
            return GetItemRelAvoidanceRate(item_data_row.n_avoidance_rate, n_lv);

        return 0.0f;
    }

    public float GetLevelAppliedItemDataChaseRangeR(ITEM_ID item_id, int n_lv)
    {
        ItemDataRow item_data_row = GetItemDataRow(item_id);

        if (item_data_row.n_chase_range_r > 0)
            return GetItemRelChaseRangeR(item_data_row.n_chase_range_r, n_lv);

        return 0.0f;
    }

    /// <summary>
    /// A zero or negative base sell price gives 0 here, bypassing the minimum of 1 that the price
    /// formula applies.
    /// </summary>
    public int GetLevelAppliedItemDataSellPriceBluestar(ITEM_ID item_id, int n_lv)
    {
        ItemDataRow item_data_row = GetItemDataRow(item_id);

        if (item_data_row.n_sell_price > 0)
            return GetLevelAppliedItemSellPriceBluestar(item_data_row.n_sell_price, n_lv);

        return 0;
    }

    public int GetLevelAppliedItemDataSellPriceGold(ITEM_ID item_id, int n_lv)
    {
        ItemDataRow item_data_row = GetItemDataRow(item_id);

        if (item_data_row.n_sell_price > 0)
            return GetLevelAppliedItemSellPriceGold(item_data_row.n_sell_price, n_lv);

        return 0;
    }

    /// <summary>
    /// Converts raw hundredth units into display values; 600 becomes 6.0.
    /// </summary>
    public float GetValueScaled(int n_base)
    {
        return n_base * 0.01f;
    }

    public float GetValueScaled(float f_base)
    {
        return f_base * 0.01f;
    }

    /// <summary>
    /// Only the four damage color types registered in Awake are present. Any other ColorType makes
    /// the dictionary indexer throw KeyNotFoundException.
    /// </summary>
    public Color GetColor(ColorType ct)
    {
        return m_d_color_types[ct];
    }

    /// <summary>
    /// Matches the preset name exactly and returns the first match, or null when there is none.
    /// </summary>
    public CameraFollowPresetDataRow GetCameraFollowPresetDataRow(string preset_name)
    {
        var tb_CameraFollowPresetDataTable = this.gameObject.GetComponent<CameraFollowPresetDataTable>();
        return tb_CameraFollowPresetDataTable.items.Find(item => item.preset_name.Equals(preset_name));
    }

    /// <summary>
    /// Swaps three projectile or effect prefab names for their "_enemy" variants when the source
    /// object's character is on the Enemy side. Any other name, or a non-enemy source, passes
    /// through unchanged. The source object has to carry a FieldCharacterSystem.
    /// </summary>
    public string RefinePrfName(string prf_name, GameObject go_src)
    {
        string part_name = prf_name;
        var ffcs = go_src.GetComponent<FieldCharacterSystem>();

        if (part_name.Equals("projectile_blue_ball") && ffcs.charSide == CHAR_SIDE.Enemy)
        {
            part_name = "projectile_blue_ball_enemy";
        }
        else if (part_name.Equals("projectile_chaos_missile") && ffcs.charSide == CHAR_SIDE.Enemy)
        {
            part_name = "projectile_chaos_missile_enemy";
        }
        else if (part_name.Equals("eff_ground_dark") && ffcs.charSide == CHAR_SIDE.Enemy)
        {
            part_name = "eff_ground_dark_enemy";
        }

        return part_name;
    }

    /// <summary>
    /// Resolves the stage row, picks one of its three enemy slots at random (Range(0, 3) gives 0 to
    /// 2), then draws a character id in that slot's range. The upper bound is exclusive, so min 101
    /// and max 105 give 101 to 104; equal bounds return min.
    /// </summary>
    public int GetRandomStageEnemy(int n_stage_no)
    {
        var sdr = SingleTon<DbMgr>.inst.GetStageDataRow(n_stage_no);

        int n_random = UnityEngine.Random.Range(0, 3);
        int n_min = 0;
        int n_max = 0;
        if (n_random == 0)
        {
            n_min = sdr.n_enemy_1_min_char_id;
            n_max = sdr.n_enemy_1_max_char_id;
        }
        else if (n_random == 1)
        {
            n_min = sdr.n_enemy_2_min_char_id;
            n_max = sdr.n_enemy_2_max_char_id;
        }
        else if (n_random == 2)
        {
            n_min = sdr.n_enemy_3_min_char_id;
            n_max = sdr.n_enemy_3_max_char_id;
        }

        int n_char_id = UnityEngine.Random.Range(n_min, n_max);
        return n_char_id;
    }
}
