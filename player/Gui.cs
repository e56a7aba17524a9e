/*
 * Builds the lobby UI hierarchy in code under one root. Each panel gets its component, child
 * widgets are made by path, buttons and toggles are wired through EventDelegate, and Fill links
 * the remaining public fields by name. The two top bars come first, then the panels in a fixed
 * order, then the black screen and GuiMgr, whose label fields point into widgets already made;
 * HideAllPanels runs once all of them exist. The scene's extra buttons are wired last so their
 * delegates can target GuiMgr with a stored argument.
 */
using UnityEngine;
using static Editor;

/// <summary>
/// The lobby's GUI: GuiMgr on the root with every panel it registers (inactive until shown), the
/// widgets the panels bind or look up by name, and buttons wired to their panel methods.
/// </summary>
public static class Gui
{
    /// <summary>
    /// The node is deactivated before the component is added, so the panel stays hidden until shown
    /// and its Awake waits until it is first activated.
    /// </summary>
    static T Panel<T>(GameObject root, string name) where T : Component
    {
        GameObject p = Node(root, name);
        p.SetActive(false);
        return p.AddComponent<T>();
    }

    public static void Build(GameObject root)
    {
        // The root UIPanel is the panel that the NGUI widgets below it draw through.
        root.AddComponent<UIPanel>();
        // The top bars are switched off at once, like the panels Panel makes, but get their
        // components and widgets afterwards.
        GameObject left_top = Node(root, "pnl_lobby_common_left_top");
        left_top.SetActive(false);
        GameObject right_top = Node(root, "pnl_lobby_common_right_top");
        right_top.SetActive(false);

        // The left bar's settings and home buttons call LobbyCommonTopPanel, while the right bar
        // holds only labels.
        var ltp = left_top.AddComponent<LobbyCommonTopPanel>();
        Buttons(left_top, ltp, "btn_settings:OnBtnSettings", "btn_home:OnBtnHome");
        // These spr_ nodes become labels holding a plain word, so the currency icons appear as
        // text when Show lists the bar.
        Label(right_top, "grp_diamond/spr_diamond", "diamond");
        Label(right_top, "grp_bluestar/spr_bluestar", "bluestar");
        Label(left_top, "grp_gold/spr_gold", "gold");

        // The order of these calls is the sibling order under root, which Show follows when it
        // lists GuiMgr's children.
        Intro(root);
        // Both story labels read LocaleMgr once at build time, so their text is in whatever
        // language is set when Build runs.
        Story(Panel<StoryBeginPanel>(root, "pnl_story_begin"), "STORY_DESC_0");
        Story(Panel<StoryEndPanel>(root, "pnl_story_end"), "STORY_DESC_1");
        LobbyHome(root);
        Commons(root);
        Stage(root);
        Screens(root);
        Settings(root);

        // The black screen starts fully transparent, which Show treats as no loading screen.
        GameObject black = Node(root, "tex_modal_black_screen", typeof(UITexture));
        black.GetComponent<UITexture>().alpha = 0f;

        // GuiMgr is added only after every panel exists. The label calls below reuse the grp_gold,
        // grp_diamond and grp_bluestar nodes the top bars already created.
        GuiMgr gm = root.AddComponent<GuiMgr>();
        gm.m_modal_black_screen = black;
        gm.m_lbl_user_gold = Label(left_top, "grp_gold/lbl_user_gold", "0");
        gm.m_lbl_user_diamond = Label(right_top, "grp_diamond/lbl_user_diamond", "0");
        gm.m_lbl_user_bluestar = Label(right_top, "grp_bluestar/lbl_user_bluestar", "0");
        // pnl_common_center_bottom and pnl_stage_battle come from Commons and Stage above, so
        // those calls must run before these lookups.
        GameObject bottom = Find(root, "pnl_common_center_bottom");
        gm.m_grp_reward_coin = Node(bottom, "grp_reward_coin");
        gm.m_lbl_reward_gold = Label(gm.m_grp_reward_coin, "lbl_reward_gold", "0");
        gm.m_lbl_stage_num = Label(Find(root, "pnl_stage_battle"), "grp_stage/lbl_stage_num", "0");
        // HideAllPanels runs after every GuiMgr field here has been assigned.
        gm.HideAllPanels();

        // What the scene's extra buttons call: screens no script opens by itself.
        GameObject lm = Find(root, "pnl_common_left_middle");
        // These buttons are made without a target and then given a delegate with a stored
        // argument, because Button only wires methods called without a value.
        Call(Button(lm, "grp_buttons/btn_hero", null, null), gm, "GotoPanel", GuiMgr.GAME_PANEL_TYPE.Hero);
        GameObject rm = Find(root, "pnl_common_right_middle");
        Call(Button(rm, "grp_buttons/btn_video_ad", null, null), gm, "PushPanel", GuiMgr.GAME_PANEL_TYPE.VideoAd);
        // Each action-reward button gets two delegates in this order: first the reward type is
        // set, then the panel is pushed with that type already in place.
        ActionReward(rm, gm, "btn_rate", ActionRewardType.Review);
        ActionReward(rm, gm, "btn_like", ActionRewardType.FacebookLike);
        ActionReward(rm, gm, "btn_follow", ActionRewardType.TwitterFollow);
    }

    /// <summary>
    /// Stores arg as the delegate's first parameter, so the target method must take a parameter
    /// that can hold it.
    /// </summary>
    static void Call(GameObject btn, MonoBehaviour target, string method, object arg)
    {
        var ed = new EventDelegate(target, method);
        ed.parameters[0].value = arg;
        EventDelegate.Add(btn.GetComponent<UIButton>().onClick, ed);
    }

    static void ActionReward(GameObject rm, GuiMgr gm, string name, ActionRewardType art)
    {
        GameObject btn = Button(rm, "grp_buttons/" + name, null, null);
        Call(btn, gm, "UpdateActionRewardType", art);
        Call(btn, gm, "PushPanel", GuiMgr.GAME_PANEL_TYPE.ActionReward);
    }

    static void Intro(GameObject root)
    {
        // All intro buttons sit in one group node; Fill then links any of the panel's public
        // fields that are still null.
        var ip = Panel<IntroPanel>(root, "pnl_intro");
        Buttons(ip.gameObject, ip,
            "grp_center_middle_buttons/btn_play:OnBtnPlay",
            "grp_center_middle_buttons/btn_prologue:OnBtnStoryBegin",
            "grp_center_middle_buttons/btn_epilogue:OnBtnStoryEnd",
            "grp_center_middle_buttons/btn_initgame:OnBtnInitGameData",
            "grp_center_middle_buttons/btn_gplaysvc_login:OnBtnGPlaySvcLogin",
            "grp_center_middle_buttons/btn_gplaysvc_logout:OnBtnGPlaySvcLogout",
            "grp_center_middle_buttons/btn_leader_board:OnBtnShowLeaderBoard",
            "grp_center_middle_buttons/btn_achievements:OnBtnShowAchievements");
        Fill(ip);
    }

    static void Story(PanelBase p, string desc_key)
    {
        // Both story panels share this layout of a home button calling the panel's own OnBtnHome
        // and one text label.
        Button(p.gameObject, "btn_home", p, "OnBtnHome");
        Label(p.gameObject, "lbl_story", SingleTon<LocaleMgr>.inst.Get(desc_key));
    }

    static void LobbyHome(GameObject root)
    {
        var lh = Panel<LobbyHomePanel>(root, "pnl_lobby_home");
        // The stat dialog is only named nodes: eight star sprites, labels for level, ap, dp and
        // hp, and four equipment slots with an icon and an info label each.
        GameObject stat = Node(lh.gameObject, "grp_stat_dlg");
        for (int i = 0; i < 8; i++)
            Node(stat, "star" + i + "/Star/Star", typeof(UISprite));
        foreach (string s in new[] { "level", "ap", "dp", "hp" })
            Label(stat, s + "/lbl_name");
        for (int i = 0; i < 4; i++)
        {
            Node(stat, "spr_equip_item_" + i + "/spr_equip_item_icon", typeof(UISprite));
            Label(stat, "spr_equip_item_" + i + "/lbl_equip_item_info");
        }
        // The level-up and rarity-up buttons are assigned before Fill, so Fill sees them set and
        // does not add nodes named after these fields.
        lh.m_btn_levelup = Button(lh.gameObject, "btn_levelup", lh, "OnBtnUpgradeLevel").GetComponent<UIButton>();
        lh.m_btn_rarityup = Button(lh.gameObject, "btn_rarityup", lh, "OnBtnUpgradeRarity").GetComponent<UIButton>();
        // Each lock node is a child of its button, points back at it and starts inactive.
        lh.m_levelup_lock = Node(lh.m_btn_levelup.gameObject, "levelup_lock", typeof(UILockBtn)).GetComponent<UILockBtn>();
        lh.m_levelup_lock.m_button = lh.m_btn_levelup;
        lh.m_rarityup_lock = Node(lh.m_btn_rarityup.gameObject, "rarityup_lock", typeof(UILockBtn)).GetComponent<UILockBtn>();
        lh.m_rarityup_lock.m_button = lh.m_btn_rarityup;
        lh.m_levelup_lock.gameObject.SetActive(false);
        lh.m_rarityup_lock.gameObject.SetActive(false);
        Fill(lh);
    }

    static void Commons(GameObject root)
    {
        var lm = Panel<CommonLeftMiddlePanel>(root, "pnl_common_left_middle");
        // btn_hero joins this same grp_buttons group later in Build with a GuiMgr target instead
        // of this panel.
        Buttons(lm.gameObject, lm, "grp_buttons/btn_adventure:OnBtnAdventure", "grp_buttons/btn_albumn:OnBtnAlbumn",
            "grp_buttons/btn_craft:OnBtnCraft", "grp_buttons/btn_item:OnBtnItem", "grp_buttons/btn_store:OnBtnStore",
            "grp_buttons/btn_returntointro:OnBtnExit");
        Fill(lm);

        var rm = Panel<CommonRightMiddlePanel>(root, "pnl_common_right_middle");
        // btn_quick_adventure calls OnBtnAdventure on this panel, the same method name the left
        // panel's btn_adventure uses.
        Buttons(rm.gameObject, rm, "grp_buttons/btn_intro:OnBtnIntro", "grp_buttons/btn_outro:OnBtnOutro",
            "grp_buttons/btn_quick_adventure:OnBtnAdventure");
        Fill(rm);

        var cb = Panel<CommonCenterBottomPanel>(root, "pnl_common_center_bottom");
        Label(cb.gameObject, "grp_item_slot/lbl_name");
        Fill(cb);
    }

    static void Stage(GameObject root)
    {
        var sb = Panel<StageBattlePanel>(root, "pnl_stage_battle");
        Buttons(sb.gameObject, sb, "btn_go_result:OnBtnGoResult", "btn_go_pause_game:OnBtnPauseGame");
        sb.m_tbtn_auto = Toggle(sb.gameObject, "tbtn_auto", sb, "OnBtnAuto");

        var pg = Panel<PauseGamePanel>(root, "pnl_pause_game");
        Buttons(pg.gameObject, pg, "btn_resumegame:OnBtnResumeGame", "btn_quitstage:OnBtnQuitStage", "btn_quitgame:OnBtnQuitGame");

        var rc = Panel<ReviveChoosePanel>(root, "pnl_revive_choose");
        Buttons(rc.gameObject, rc, "grp_buttons/btn_diamond:OnBtnDiamond", "grp_buttons/btn_store:OnBtnStore",
            "grp_buttons/btn_cancel:OnBtnCancel");
        Fill(rc);

        var sr = Panel<StageResultPanel>(root, "pnl_stage_result");
        Buttons(sr.gameObject, sr, "grp_btns/btn_home:OnBtnHome", "grp_btns/btn_facebook:OnBtnFacebookShare",
            "grp_btns/btn_twitter:OnBtnTwitterShare", "grp_btns/btn_native:OnBtnNativeShare");
        foreach (string b in new[] { "btn_facebook", "btn_twitter", "btn_native" })
        {
            Label(sr.gameObject, "grp_btns/" + b + "/lbl_reward_price");
            Node(sr.gameObject, "grp_btns/" + b + "/spr_reward_icon", typeof(UISprite));
        }
        // The dialogs are listed in the order best, current, total; each entry is the grp_dlg_
        // node, reached as the parent of its value label.
        sr.m_l_grp_dlgs = new System.Collections.Generic.List<GameObject>();
        foreach (string s in new[] { "best", "current", "total" })
        {
            Label(sr.gameObject, "grp_dlg_" + s + "/lbl_title", s.ToUpper());
            sr.m_l_grp_dlgs.Add(Label(sr.gameObject, "grp_dlg_" + s + "/lbl_" + s).transform.parent.gameObject);
        }
        Fill(sr);

        var sl = Panel<StageListPanel>(root, "pnl_stage_list");
        // The grid is made at this path before Fill, so Fill can find an existing node instead of
        // creating one.
        Node(sl.gameObject, "grp_stage_list/grd_stage_list", typeof(UIGrid));
        Fill(sl);
    }

    static void Screens(GameObject root)
    {
        var st = Panel<StorePanel>(root, "pnl_store");
        // There is one store toggle per STORE_PANEL_TAB name, and group 3 makes them exclusive,
        // separate from the item tabs in group 2 and the languages in group 1.
        foreach (string t in System.Enum.GetNames(typeof(STORE_PANEL_TAB)))
            Toggle(st.gameObject, "tbtn_" + t, null, null).group = 3;
        Button(st.gameObject, "btn_back", null, null);
        Fill(st);

        var hp = Panel<HeroPanel>(root, "pnl_hero");
        Buttons(hp.gameObject, hp, "grp_hero_dlg/btn_hero_home:OnBtnHome", "grp_hero_dlg/btn_levelup:OnBtnLevelUp",
            "grp_hero_dlg/btn_gradeup:OnBtnGradeUp");
        Label(hp.gameObject, "grp_hero_dlg/lbl_title", "HERO");
        Fill(hp);

        var ap = Panel<AlbumnPanel>(root, "pnl_albumn");
        // The album grid carries UICenterOnChild as well; both components are added by one Node
        // call.
        Node(ap.gameObject, "grd_albumn", typeof(UIGrid), typeof(UICenterOnChild));
        Button(ap.gameObject, "btn_home", ap, "OnBtnHome");
        Fill(ap);

        var ip = Panel<ItemPanel>(root, "pnl_item");
        GameObject dlg = Node(ip.gameObject, "grp_item_dlg");
        foreach (string t in new[] { "consume", "equip", "quest" })
        {
            Toggle(dlg, "tbtn_" + t + "_item", null, null).group = 2;
            Node(dlg, "tbv_" + t + "_item/grd_" + t, typeof(UIGrid));
        }
        // Label returns the cost label, whose grp_cost parent sits under the button made inside
        // the same call.
        ip.m_lbl_upgrade_cost = Label(Button(ip.gameObject, "grp_appendix_btn/btn_upgrade", null, null), "grp_cost/lbl_upgrade_cost");
        ip.m_lbl_sell_price = Label(Button(ip.gameObject, "grp_appendix_btn/btn_sell", null, null), "grp_cost/lbl_sell_price");
        ip.m_spr_upgrade_cost_icon = Node(ip.gameObject, "grp_appendix_btn/btn_upgrade/grp_cost/spr_upgrade_cost_icon", typeof(UISprite)).GetComponent<UISprite>();
        ip.m_spr_sell_cost_icon = Node(ip.gameObject, "grp_appendix_btn/btn_sell/grp_cost/spr_sell_cost_icon", typeof(UISprite)).GetComponent<UISprite>();
        // Button added lbl_name before grp_cost existed, so the first label found under each
        // button is its name label, not the cost label.
        ip.m_lbl_upgrade_name = Find(ip.gameObject, "btn_upgrade").GetComponentInChildren<UILabel>();
        ip.m_lbl_sell_name = Find(ip.gameObject, "btn_sell").GetComponentInChildren<UILabel>();
        // These field names do not match the made nodes (tbtn_consume against tbtn_consume_item),
        // so skipping them stops Fill from adding extra children and leaves them to the panel
        // script.
        Fill(ip, "m_tbtn_consume", "m_tbtn_equip", "m_tbtn_quest", "m_tbv_consume", "m_tbv_equip", "m_tbv_quest");

        var cp = Panel<CraftPanel>(root, "pnl_craft");
        // Ingredient buttons 1 to 3 each call their own numbered method and get a Sprite child.
        for (int i = 1; i <= 3; i++)
            Node(Button(cp.gameObject, "grp_widgets/btn_ingredient_" + i, cp, "OnBtnIngredient" + i), "Sprite", typeof(UISprite));
        Buttons(cp.gameObject, cp, "grp_widgets/btn_craft:OnBtnCraft", "grp_widgets/btn_reset:OnBtnReset",
            "grp_object_item_dlg/btn_close:OnBtnCloseObjectItemGrid");
        // grp_widgets already exists from the buttons above, so this only adds the UIWidget to it.
        Node(cp.gameObject, "grp_widgets", typeof(UIWidget));
        Node(cp.gameObject, "grp_object_item_dlg/grd_object_item", typeof(UIGrid));
        // The object-item dialog is hidden only after its grid and close button have been made
        // under it.
        Find(cp.gameObject, "grp_object_item_dlg").SetActive(false);
        Fill(cp);

        var va = Panel<VideoAdPanel>(root, "pnl_video_ad");
        Buttons(va.gameObject, va, "grp_buttons/btn_play_video:OnBtnPlayVideo", "grp_buttons/btn_cancel:OnBtnCancel");
        Fill(va);

        var ar = Panel<ActionRewardPanel>(root, "pnl_action_reward");
        // The OK button calls OnBtnRate whatever reward type was set before the panel opened.
        Buttons(ar.gameObject, ar, "grp_buttons/btn_ok:OnBtnRate", "grp_buttons/btn_cancel:OnBtnCancel");
        Fill(ar);
    }

    static void Settings(GameObject root)
    {
        var sp = Panel<SettingPanel>(root, "pnl_setting");
        // Settings has three tab views under its panel, and only main is still active at the end
        // of this method.
        GameObject main = Node(sp.gameObject, "tbv_setting_main");
        Buttons(main, sp, "btn_home:OnBtnHome", "btn_language:OnBtnSettingLanguage", "btn_credits:OnBtnSettingCredits",
            "btn_restorepurchase:OnBtnRestorePurchase");
        Label(main, "spr_settings/lbl_name", "spr_settings");
        sp.m_btn_restore_purchase = Find(main, "btn_restorepurchase");
        sp.m_tbtn_efx_on = Toggle(main, "cbtn_sound", sp, "OnBtnEfxAudio");
        sp.m_tbtn_bgm_on = Toggle(main, "cbtn_bgm", sp, "OnBtnBgmAudio");
        sp.m_tbtn_push_on = Toggle(main, "cbtn_pushnotification", sp, "OnBtnPushNoti");
        sp.m_sld_efx_vol = Node(main, "sld_efx_vol", typeof(UISlider)).GetComponent<UISlider>();
        EventDelegate.Add(sp.m_sld_efx_vol.onChange, new EventDelegate(sp, "OnChangeEfxVolume"));
        sp.m_sld_bgm_vol = Node(main, "sld_bgm_vol", typeof(UISlider)).GetComponent<UISlider>();
        EventDelegate.Add(sp.m_sld_bgm_vol.onChange, new EventDelegate(sp, "OnChangeBgmVolume"));

        GameObject lang = Node(sp.gameObject, "tbv_setting_language");
        var slp = lang.AddComponent<SettingLanguagePanel>();
        // There is one radio toggle per LocaleMgr.LANG name, all in group 1 and all calling
        // OnBtnLanguage; m_l_rbtns receives them in enum order.
        foreach (string l in System.Enum.GetNames(typeof(LocaleMgr.LANG)))
        {
            UIToggle t = Toggle(lang, "rbtn_" + l, slp, "OnBtnLanguage");
            t.group = 1;
            slp.m_l_rbtns.Add(t);
        }
        // The language back button targets SettingLanguagePanel, while the credits back button
        // below targets SettingPanel.OnBtnSettingMain.
        Button(lang, "btn_back", slp, "OnBtnBack");

        GameObject credits = Node(sp.gameObject, "tbv_setting_credits");
        var scp = credits.AddComponent<SettingCreditsPanel>();
        Buttons(credits, scp, "dlg_credits/btn_homepage:OnBtnGotoHomepage", "dlg_credits/btn_twitter:OnBtnGotoTwitter",
            "dlg_credits/btn_facebook:OnBtnGotoFacebook");
        Label(credits, "dlg_credits/spr_credits/lbl_name", "spr_credits");
        Button(credits, "btn_back", sp, "OnBtnSettingMain");
        // Fill runs only on the credits panel; SettingPanel's tab views are set by hand just
        // below.
        Fill(scp);
        // the tab views as the inspector sets them
        sp.m_tbv_main = main; sp.m_tbv_language = lang; sp.m_tbv_credits = credits;
        // The language and credits views are switched off last, after all their children and
        // delegates exist.
        lang.SetActive(false);
        credits.SetActive(false);
    }
}
