/*
 * Drives the lobby home screen. Each time the panel is enabled, it replays a drop-in animation for
 * its buttons, refreshes the character stat dialog, grants a one-time first-play diamond reward
 * and relocalizes its captions. A level-up or rarity-up press is checked against the lobby state
 * and the owned gold or bluestars, then runs a three-second sequence that blocks input, fades the
 * GUI out and shakes and shrinks the character. A coroutine then refreshes the character, deducts
 * the cost, plays effects, restores input and redraws the stats. Stat, star, skill and equipment
 * widgets are found by child name under m_grp_stat_dlg and filled from DbMgr rows keyed by the
 * level, rarity and character id held in GlobalApp.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;

public class LobbyHomePanel : PanelBase
{
    //======================================================
    public List<GameObject> m_l_buttons = new List < GameObject > ();

    //======================================================
    private Dictionary<GameObject, Vector3> m_d_button_origin_local_pos = new Dictionary<GameObject, Vector3>();

    //======================================================
    public GameObject m_grp_stat_dlg;
    public UILockBtn m_levelup_lock;
    public UILockBtn m_rarityup_lock;
    /// <summary>
    /// The level-up and rarity-up buttons are stacked at one spot by UpdateUpgradeBtns, which keeps
    /// exactly one of them active.
    /// </summary>
    public UIButton m_btn_levelup;
    public UIButton m_btn_rarityup;
    public UILabel m_lbl_level_value;
    public UILabel m_lbl_ap_value;
    public UILabel m_lbl_dp_value;
    public UILabel m_lbl_hp_value;
    public UILabel m_lbl_next_level_value;
    public UILabel m_lbl_next_rarity_value;
    public UILabel m_lbl_levelup_cost;
    public UILabel m_lbl_rarityup_cost;
    public UISprite m_spr_skill_1;
    public UILabel m_lbl_skill_1_info;

    //======================================================
    public List<UIToggle> m_l_tbtns;

    //======================================================
    void Awake()
    {
        // Awake runs before any OnEnable tween has moved the buttons, so the stored local
        // positions are the laid-out resting positions that StartBeginDirect restores on every
        // enable.
        foreach (GameObject go in m_l_buttons)
        {
            m_d_button_origin_local_pos[go] = go.transform.localPosition;
        }
    }

    //======================================================
    void Start()
    {
        // The handler is wired in Start rather than OnEnable, so each toggle gets it once no
        // matter how often the panel is re-enabled.
        InitInfoTbtnCallBack();
    }

    //======================================================
    void OnEnable()
    {
        // Everything here runs on every enable, so the widgets show GlobalApp values as of the
        // moment the panel appears.
        StartBeginDirect();
        UpdateStatWidgets();
        UpdateFirstPlayReward();
        UpdateBtnLocale();
    }

    //=====================================================
    public void InitInfoTbtnCallBack()
    {
        foreach (UIToggle tbtn in m_l_tbtns)
        {
            EventDelegate.Add(tbtn.onChange, OnChangeTbtnInfo);
        }
    }

    //======================================================
    public void OnChangeTbtnInfo()
    {
        // Makes the toggles behave as an exclusive group. Every toggle other than
        // UIToggle.current, the one that raised the event, is switched off, and the objects in its
        // UIToggledObjects activate list are hidden. Each toggle must carry a UIToggledObjects
        // component, because uio is used without a null check.
        foreach (UIToggle tbtn in m_l_tbtns)
        {
            if (UIToggle.current != tbtn)
            {
                tbtn.value = false;
                UIToggledObjects uio = tbtn.gameObject.GetComponent<UIToggledObjects>();
                foreach (GameObject go in uio.activate)
                {
                    NGUITools.SetActive(go, false);
                }
            }
        }
    }

    //======================================================
    void StartBeginDirect()
    {
        foreach (GameObject go in m_l_buttons)
        {
            // The button snaps back to its stored position first, so a tween cut short by
            // disabling the panel cannot shift its target. MoveFrom then starts the button 200
            // units higher and springs it down. For example, a button resting at y = -100 starts
            // at y = 100 and lands at -100 after a 0.2 s delay and a 0.3 s move.
            go.transform.localPosition = m_d_button_origin_local_pos[go];
            iTween.MoveFrom(go, iTween.Hash(
                "delay", 0.2f,
                "time", 0.3f,
                "easeType", "spring",
                "islocal", true,
                "y", go.transform.localPosition.y + 200
                ));
        }
        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_button_appear", 0.2f);
    }

    //======================================================
    public void OnBtnStart()
    {

    }

    //======================================================
    public void OnBtnRate()
    {
        SingleTon<PopupDlgMgr>.inst.ShowOkDlg("Do you wanna build a snow man ???", null);
    }

    //=================================================
    //
    // Upgrade
    //
    //=================================================
    IEnumerator CoUpgradeLevel(float f_delay, int n_cost_gold)
    {
        yield return new WaitForSeconds(f_delay);

        // Runs after the full sequence delay. The cast relies on the game still being in
        // LobbyState, which OnBtnUpgradeLevel checked when the sequence began.
        LobbyState ls = (LobbyState)SingleTon<GameStateMgr>.inst.GetCurStateBase();
        ls.UpdateCharacter();

        // The gold is charged only in the end step, after the delay, and UpdateStatWidgets runs
        // last so the labels reflect UpdateCharacter and the deduction.
        StartUpgradeLevelEndDirect(n_cost_gold);
        UpdateStatWidgets();
    }

    //=================================================
    void StartUpgradeLevelBeginDirect()
    {
        // Input stays disabled through the whole sequence, and StartUpgradeLevelEndDirect turns it
        // back on.
        SingleTon<GlobalApp>.inst.inputEnabled = false;

        // f_time drives the shake tween, the scale tween and the coroutine delay, so the end step
        // fires as the tweens finish.
        float f_time = 3;

        // Priced for userLevel + 1, the same lookup OnBtnUpgradeLevel compared with owned gold,
        // and the value is carried through the coroutine to the deduction.
        int n_cost_gold = SingleTon<DbMgr>.inst.GetCharLevelUpCost(SingleTon<GlobalApp>.inst.userLevel + 1);

        LobbyState ls = (LobbyState)SingleTon<GameStateMgr>.inst.GetCurStateBase();

        // This looping sound is stopped by name in StartUpgradeLevelEndDirect.
        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_outer_space_twinkle_lp_01", 0);

        // Fades the GUI to alpha 0 over 0.2 s, and the end step fades it back to 1.
        SingleTon<GuiMgr>.inst.BeginTweenAlpha(0, 0.2f);

        // Shakes the character by 0.01 on x and z while the next tween shrinks it to half scale
        // over the same 3 s.
        iTween.ShakePosition(ls.m_info_character, iTween.Hash(
            "x", 0.01f,
            "z", 0.01f,
            "time", f_time
            ));

        iTween.ScaleTo(ls.m_info_character, iTween.Hash(
            "time", f_time,
            "easeType", "easeOutQuint",
            "scale", new Vector3(0.5f, 0.5f, 0.5f)
            ));

        StartCoroutine(CoUpgradeLevel(f_time, n_cost_gold));
    }

    /// <summary>
    /// Defers DoAnimate until the end of the current frame rather than calling it straight from the
    /// end step.
    /// </summary>
    IEnumerator CoDoAnimate(InfoCharacterSystem ics, ANIM_TYPE atype)
    {
        yield return new WaitForEndOfFrame();
        ics.DoAnimate(atype);
    }

    //=================================================
    void StartUpgradeLevelEndDirect(int n_cost_gold)
    {
        SingleTon<SoundMgr>.inst.StopSound("snd_efx_outer_space_twinkle_lp_01");

        SingleTon<GuiMgr>.inst.BeginTweenAlpha(1f, 0.2f);

        // AddOwnClassItemValue applies the negative cost, for example -300 for a 300-gold
        // level-up, and its return value goes straight to UpdateItemCnt to refresh the displayed
        // count.
        SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Gold, SingleTon<GlobalApp>.inst.AddOwnClassItemValue(ITEM_ID.Wealth_Gold, -n_cost_gold));

        LobbyState ls = (LobbyState)SingleTon<GameStateMgr>.inst.GetCurStateBase();

        SingleTon<EffectMgr>.inst.PlayEffect( "eff_levelup", 
            ls.m_info_character.transform.localPosition,
            SingleTon<MapMgr>.inst.m_hero_map.transform );

        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_magic_01", 0);
        SingleTon<SoundMgr>.inst.PlaySound("snd_voice_VOICE_FEMALE_Powerup_2", 0);

        InfoCharacterSystem ics = ls.m_info_character.GetComponent<InfoCharacterSystem>();
        // Input is re-enabled before the salute animation is queued, so the player can act while
        // it plays.
        SingleTon<GlobalApp>.inst.inputEnabled = true;
        StartCoroutine(CoDoAnimate(ics, ANIM_TYPE.salute));

        SingleTon<NoticeMgr>.inst.Notice( SingleTon<LocaleMgr>.inst.Get("LEVELUP_OK") );
    }

    //=================================================
    IEnumerator CoUpgradeRarity(float f_delay, int n_cost_bluestar)
    {
        // Mirrors CoUpgradeLevel but passes the bluestar cost to the rarity end step.
        yield return new WaitForSeconds(f_delay);

        LobbyState ls = (LobbyState)SingleTon<GameStateMgr>.inst.GetCurStateBase();
        ls.UpdateCharacter();

        StartUpgradeRarityEndDirect(n_cost_bluestar);
        UpdateStatWidgets();
    }

    //=================================================
    void StartUpgradeRarityBeginDirect()
    {
        // Same sequence as the level-up one, but priced in bluestars and with the hero map module
        // hidden while it runs.
        SingleTon<GlobalApp>.inst.inputEnabled = false;

        float f_time = 3;

        // The rarity-up price is looked up with userLevel + 1, the same argument
        // OnBtnUpgradeRarity compared with owned bluestars.
        int n_cost_bluestar = SingleTon<DbMgr>.inst.GetCharRarityUpCost(SingleTon<GlobalApp>.inst.userLevel + 1);

        LobbyState ls = (LobbyState)SingleTon<GameStateMgr>.inst.GetCurStateBase();

        SingleTon<GuiMgr>.inst.BeginTweenAlpha(0f, 0.2f);

        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_Magic_Sound_2", 0);

        iTween.ShakePosition(ls.m_info_character, iTween.Hash(
            "x", 0.01f,
            "z", 0.01f,
            "time", f_time
            ));

        iTween.ScaleTo(ls.m_info_character, iTween.Hash(
            "time", f_time,
            "easeType", "easeOutQuint",
            "scale", new Vector3(0.5f, 0.5f, 0.5f)
            ));

        // The hero map module is hidden only for the transition; StartUpgradeRarityEndDirect
        // reactivates it as its first step.
        SingleTon<MapMgr>.inst.SetActiveHeroMapModule(false);

        StartCoroutine(CoUpgradeRarity(f_time, n_cost_bluestar));
    }

    //=================================================
    void StartUpgradeRarityEndDirect(int n_cost_bluestar)
    {
        SingleTon<MapMgr>.inst.SetActiveHeroMapModule(true);

        SingleTon<SoundMgr>.inst.StopSound("snd_efx_Magic_Sound_2");

        SingleTon<GuiMgr>.inst.BeginTweenAlpha(1f, 0.2f);

        // Deducts the bluestar cost the same way the level-up end step deducts gold.
        SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Bluestar, SingleTon<GlobalApp>.inst.AddOwnClassItemValue(ITEM_ID.Wealth_Bluestar, -n_cost_bluestar));

        LobbyState ls = (LobbyState)SingleTon<GameStateMgr>.inst.GetCurStateBase();

        SingleTon<EffectMgr>.inst.PlayEffect("eff_rarityup",
            ls.m_info_character.transform.localPosition,
            SingleTon<MapMgr>.inst.m_hero_map.transform);

        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_Sanctuary_skill", 0 );
        SingleTon<SoundMgr>.inst.PlaySound("snd_voice_female_delight_scream", 0);

        InfoCharacterSystem ics = ls.m_info_character.GetComponent<InfoCharacterSystem>();
        // The jump animation is queued before input is re-enabled, and both happen in the same
        // frame.
        StartCoroutine(CoDoAnimate(ics, ANIM_TYPE.jump));

        SingleTon<GlobalApp>.inst.inputEnabled = true;

        SingleTon<NoticeMgr>.inst.NoticeRibbonLabel( SingleTon<LocaleMgr>.inst.Get("RARITYUP_OK") );

        // The confetti is given the main camera's transform rather than the hero map's, with a
        // position of 0.5 on z.
        SingleTon<EffectMgr>.inst.PlayEffect("eff_confetti", new Vector3(0, 0, 0.5f),
            SingleTon<CameraMgr>.inst.m_main_camera.transform);
    }

    //=================================================
    public void OnBtnUpgradeLevel()
    {
        // Guards the LobbyState casts made later in the sequence; outside the lobby the press is
        // only logged.
        if (SingleTon<GameStateMgr>.inst.CurState != GAME_STATE_TYPE.LobbyState) { Debug.LogError("This is not Lobby State."); return; }

        // For example, at userLevel 4 the cost for level 5 is compared with owned gold. When gold
        // is short, a store prompt opens, and its callback makes the diamond tab the store panel's
        // first tab.
        int n_cost_gold = SingleTon<DbMgr>.inst.GetCharLevelUpCost( SingleTon<GlobalApp>.inst.userLevel + 1);
        if (SingleTon<GlobalApp>.inst.GetOwnClassItemValue(ITEM_ID.Wealth_Gold) < n_cost_gold)
        {
            SingleTon<PopupDlgMgr>.inst.ShowStoreNoDlg(SingleTon<LocaleMgr>.inst.Get("LackOfGold"), delegate()
            {
                SingleTon<GuiMgr>.inst.SetStorePanelFirstTab(STORE_PANEL_TAB.diamond);
            });
            return;
        }

        // The affordability check runs first, so a player at max level without enough gold sees
        // the store prompt rather than the max-level message.
        if (SingleTon<DbMgr>.inst.IsCharUpgradeMax(SingleTon<GlobalApp>.inst.userLevel))
        {
            SingleTon<PopupDlgMgr>.inst.ShowOkDlg(SingleTon<LocaleMgr>.inst.Get("MaxLevel"), null);
            return;
        }

        StartUpgradeLevelBeginDirect();
    }

    //=================================================
    public void OnBtnUpgradeRarity()
    {
        // Only the lobby state and affordability are checked before the sequence starts. A
        // bluestar shortfall also opens the store prompt set to the diamond tab.
        if (SingleTon<GameStateMgr>.inst.CurState != GAME_STATE_TYPE.LobbyState) { Debug.LogError("This is not Lobby State."); return; }

        int n_cost_bluestar = SingleTon<DbMgr>.inst.GetCharRarityUpCost(SingleTon<GlobalApp>.inst.userLevel + 1);
        if (SingleTon<GlobalApp>.inst.GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar) < n_cost_bluestar)
        {
            SingleTon<PopupDlgMgr>.inst.ShowStoreNoDlg(SingleTon<LocaleMgr>.inst.Get("LackOfBluestar"), delegate()
            {
                SingleTon<GuiMgr>.inst.SetStorePanelFirstTab(STORE_PANEL_TAB.diamond);
            });
            return;
        }

        StartUpgradeRarityBeginDirect();
    }

    //======================================
    public void UpdateFirstPlayReward()
    {
        // One-time grant: the flag is set before the diamonds are added, so later enables of the
        // panel skip this block.
        if (!SingleTon<GlobalApp>.inst.rewardedFirstPlay)
        {
            SingleTon<GlobalApp>.inst.rewardedFirstPlay = true;

            // The reward amount comes from DbMgr, the updated count is pushed to the GUI, and two
            // localized notices follow.
            int n_diamond_reward = SingleTon<DbMgr>.inst.GetFirstPlayRewardDiamond(ITEM_ID.Wealth_Diamond);
            SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Diamond, SingleTon<GlobalApp>.inst.AddOwnClassItemValue(ITEM_ID.Wealth_Diamond, n_diamond_reward));

            SingleTon<NoticeMgr>.inst.Notice(SingleTon<LocaleMgr>.inst.Get("THANKS_FOR_BUYING_APP"));
            SingleTon<NoticeMgr>.inst.Notice(SingleTon<LocaleMgr>.inst.Get("REWARD_FOR_BUYING_APP"));
        }
    }

    //======================================
    public void UpdateStatWidgets()
    {
        // Called from OnEnable and at the end of both upgrade coroutines, so every stat widget is
        // redrawn after an upgrade.
        UpdateUpgradeBtns();
        UpdateUserStats();
        UpdateUpgradePrice();
        UpdateSkill_1();
        UpdateEquipItems();
    }

    //======================================
    public void UpdateUserStats()
    {
        // Level and rarity are read through GlobalApp's userLevel and userRarity, while the
        // character id comes from m_lsd.
        int n_level = SingleTon<GlobalApp>.inst.userLevel;
        int n_rarity = SingleTon<GlobalApp>.inst.userRarity;
        int n_character_id = (int)SingleTon<GlobalApp>.inst.m_lsd.n_user_char_id;

        // Set Character level
        m_lbl_level_value.text = SingleTon<DbMgr>.inst.GetCharLevelString(n_level);

        // Set next level
        m_lbl_next_level_value.text = (n_level + 1).ToString();
        // The next-level and next-rarity labels each show the current value plus one.
        m_lbl_next_rarity_value.text = (n_rarity + 1).ToString();

        // Set Star
        HideAllStars(n_rarity);
        // HideAllStars gives all eight stars the sprite for the current rarity and hides them,
        // then ShowStars reveals the first n_rarity. For example, rarity 3 shows star0 to star2.
        ShowStars(n_rarity);

        // Set additional stats
        CharacterDataRow cdr = SingleTon<DbMgr>.inst.GetCharacterDataRow(n_character_id);
        // Base AP, DP and HP come from the stat base row with the level applied, and GlobalApp
        // supplies the bonus shown on top.
        CharStatBaseDataRow csbdr = SingleTon<DbMgr>.inst.GetLevelAppliedCharStatBaseDataRow(cdr.n_stat_base_id, n_level);

        StringBuilder sb_ap = new StringBuilder();
        StringBuilder sb_dp = new StringBuilder();
        StringBuilder sb_hp = new StringBuilder();

        float f_addition_ap = SingleTon<GlobalApp>.inst.GetApAddition();
        float f_addition_dp = SingleTon<GlobalApp>.inst.GetDpAddition();
        float f_addition_hp = SingleTon<GlobalApp>.inst.GetHpMaxAddition();

        // Each stat is the base value with thousands separators, followed by a green NGUI
        // color-tagged bonus only when the bonus is positive. For example, AP 1234 with a 56.4
        // bonus renders as 1,234 + [C8FF2F]56[-], and a zero bonus shows just 1,234.
        sb_ap.Append(csbdr.n_ap.ToString("#,##0"));
        if (f_addition_ap > 0f)
        {
            sb_ap.Append(" + [C8FF2F]");
            sb_ap.Append(f_addition_ap.ToString("#,##0"));
            sb_ap.Append("[-]");
        }
        m_lbl_ap_value.text = sb_ap.ToString();

        sb_dp.Append(csbdr.n_dp.ToString("#,##0"));
        if (f_addition_dp > 0f)
        {
            sb_dp.Append(" + [C8FF2F]");
            sb_dp.Append(f_addition_dp.ToString("#,##0"));
            sb_dp.Append("[-]");
        }
        m_lbl_dp_value.text = sb_dp.ToString();

        sb_hp.Append(csbdr.n_hp.ToString("#,##0"));
        if (f_addition_hp > 0f)
        {
            sb_hp.Append(" + [C8FF2F]");
            sb_hp.Append(f_addition_hp.ToString("#,##0"));
            sb_hp.Append("[-]");
        }
        m_lbl_hp_value.text = sb_hp.ToString();
    }

    //======================================
    public void UpdateUpgradePrice()
    {
        // Both prices are looked up with level + 1, with the level read from m_lsd.n_user_level
        // rather than GlobalApp.userLevel.
        int n_level = (int)SingleTon<GlobalApp>.inst.m_lsd.n_user_level;

        m_lbl_levelup_cost.text = SingleTon<DbMgr>.inst.GetCharLevelUpCost(n_level + 1).ToString("#,##0");
        m_lbl_rarityup_cost.text = SingleTon<DbMgr>.inst.GetCharRarityUpCost(n_level + 1).ToString("#,##0");
    }

    //======================================
    public void UpdateSkill_1()
    {
        // Resolves the stat base row at the current level to find its first skill, then shows that
        // skill's icon and name.
        int n_level = (int)SingleTon<GlobalApp>.inst.m_lsd.n_user_level;
        int n_char_id = (int)SingleTon<GlobalApp>.inst.m_lsd.n_user_char_id;

        CharacterDataRow cdr = SingleTon<DbMgr>.inst.GetCharacterDataRow(n_char_id);
        CharStatBaseDataRow csbdr = SingleTon<DbMgr>.inst.GetLevelAppliedCharStatBaseDataRow(cdr.n_stat_base_id, n_level);

        SkillDataRow sdr = SingleTon<DbMgr>.inst.GetSkillDataRow(csbdr.n_skill_1_id);

        m_spr_skill_1.spriteName = SingleTon<DbMgr>.inst.GetIconSkillSpriteName(sdr.prf_name);
        m_lbl_skill_1_info.text = sdr.name;
    }

    //====================================================
    public void UpdateEquipItems()
    {
        // Iterates only the direct children of the stat dialog and handles just those named
        // spr_equip_item_ followed by a slot number.
        foreach (Transform tr in m_grp_stat_dlg.transform)
        {
            if (tr.name.StartsWith("spr_equip_item_"))
            {
                // Splitting spr_equip_item_2 on underscores gives spr, equip, item and 2, so index
                // 3 is the slot. A non-numeric fourth part makes int.Parse throw.
                int n_slot = int.Parse( tr.name.Split('_')[3] );

                // Slots past the equipped list are hidden; for example, with two equipped items,
                // spr_equip_item_2 and higher are deactivated.
                if (n_slot < SingleTon<GlobalApp>.inst.m_lsd.l_equip_item_slots.Count)
                {
                    OwnItemObscured oio = SingleTon<GlobalApp>.inst.m_lsd.l_equip_item_slots[n_slot];

                    // The icon must be a direct child of the slot, while the info label is
                    // searched at any depth.
                    UISprite widget_spr_equip_item = tr.FindChild("spr_equip_item_icon").gameObject.GetComponent<UISprite>();
                    UILabel widget_lbl_equip_item_info = tr.FindRecursively("lbl_equip_item_info").gameObject.GetComponent<UILabel>();
                    widget_spr_equip_item.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(oio.item_id);
                    widget_lbl_equip_item_info.text = SingleTon<DbMgr>.inst.GetEquipItemNameDesc(oio.item_id, (int)oio.n_lv);
                    tr.gameObject.SetActive(true);

                    Debug.Log("!!!!!!!!!!!!!!!!!! GetIconItemSpriteName: " + widget_spr_equip_item.spriteName);
                }
                else
                {
                    tr.gameObject.SetActive(false);
                }
            }
        }
    }

    //================
    private void UpdateUpgradeBtns()
    {
        // Both buttons share one spot, and IsCharRarityUpTime for userLevel + 1 decides which one
        // is active.
        m_btn_rarityup.gameObject.transform.position = m_btn_levelup.gameObject.transform.position;

        if (SingleTon<DbMgr>.inst.IsCharRarityUpTime(SingleTon<GlobalApp>.inst.userLevel + 1))
        {
            m_btn_rarityup.gameObject.SetActive(true);
            m_btn_levelup.gameObject.SetActive(false);
        }
        else
        {
            m_btn_rarityup.gameObject.SetActive(false);
            m_btn_levelup.gameObject.SetActive(true);
        }
    }

    //================
    private void HideAllStars(int n_rarity)
    {
        // Requires children star0 through star7 under the stat dialog, each holding a Star child
        // that holds another Star with the UISprite; a missing one throws here.
        for (int n_i = 0; n_i < 8; n_i++)
        {
            GameObject go_star = m_grp_stat_dlg.transform.FindChild("star" + n_i).gameObject;
            GameObject go_star_back = go_star.transform.FindChild("Star").gameObject;
            UISprite spr_star = go_star_back.transform.FindChild("Star").gameObject.GetComponent<UISprite>();
            // Every star gets the sprite for the current rarity, so all visible stars share one
            // icon.
            spr_star.spriteName = SingleTon<DbMgr>.inst.GetIconStarSpriteName(n_rarity);
            go_star_back.SetActive(false);
        }
    }

    //================
    private void ShowStars(int n_rarity)
    {
        // Indexes with no matching star child are skipped by the null check, so a rarity above 8
        // still shows only eight stars.
        for (int n_i = 0; n_i < n_rarity; n_i++)
        {
            Transform tr_star = m_grp_stat_dlg.transform.FindChild("star" + n_i);
            if (tr_star)
            {
                GameObject go_star_back = tr_star.FindChild("Star").gameObject;
                go_star_back.SetActive(true);
            }
        }
    }

    //================
    private void UpdateBtnLocale()
    {
        // Requires lbl_name children on both upgrade buttons and under the level, ap, dp and hp
        // groups of the stat dialog. The stat captions get a trailing colon.
        UILabel lbl;

        lbl = m_btn_levelup.transform.FindChild("lbl_name").gameObject.GetComponent<UILabel>();
        lbl.text = SingleTon<LocaleMgr>.inst.Get("LEVEL_UP");

        lbl = m_btn_rarityup.transform.FindChild("lbl_name").gameObject.GetComponent<UILabel>();
        lbl.text = SingleTon<LocaleMgr>.inst.Get("RARITY_UP");

        Transform tr = m_grp_stat_dlg.transform.FindChild("level").FindChild("lbl_name");
        UILabel lbl_level = tr.gameObject.GetComponent<UILabel>();
        lbl_level.text = SingleTon<LocaleMgr>.inst.Get("LEVEL") + ":";

        Transform tr_ap = m_grp_stat_dlg.transform.FindChild("ap").FindChild("lbl_name");
        UILabel lbl_ap = tr_ap.gameObject.GetComponent<UILabel>();
        lbl_ap.text = SingleTon<LocaleMgr>.inst.Get("AP") + ":";

        Transform tr_dp = m_grp_stat_dlg.transform.FindChild("dp").FindChild("lbl_name");
        UILabel lbl_dp = tr_dp.gameObject.GetComponent<UILabel>();
        lbl_dp.text = SingleTon<LocaleMgr>.inst.Get("DP") + ":";

        Transform tr_hp = m_grp_stat_dlg.transform.FindChild("hp").FindChild("lbl_name");
        UILabel lbl_hp = tr_hp.gameObject.GetComponent<UILabel>();
        lbl_hp.text = SingleTon<LocaleMgr>.inst.Get("HP") + ":";
    }
}
