/*
 * Supplies the prefabs the game loads by name, so it runs with no art assets. Register installs
 * Fallback as the engine's resource fallback, then builds the fixed HUD, dialog, notice and
 * list-row prefabs through Editor.Prefab, which also registers each one under ExportedAssets.
 * Fallback returns a named AudioClip for Sound paths. For an ExportedAssets name with a known
 * prefix, it builds and registers a prefab, and it returns null for anything else.
 */
using System;
using UnityEngine;
using static Editor;

/// <summary>
/// Placeholder prefabs (blank art) for every name the code spawns: the fixed ones are registered
/// up front, families (characters, maps, skills, effects, projectiles) are made on first load.
/// </summary>
public static class Prefabs
{
    public static void Register()
    {
        // The fallback is installed before any prefab is registered.
        Engine.ResourceFallback = Fallback;
        // fsm_actor is made by FsmActorPrefab and registered by hand under the same path that
        // Prefab would use.
        Engine.RegisterResource("ExportedAssets/fsm_actor", FsmActorPrefab.Build());

        Prefab("hud_char_info", go =>
        {
            go.AddComponent<UIFollowTarget>();
            // healthbar is a slider with a Foreground sprite child, and eight rarity sprites sit
            // under grp_rarity.
            GameObject bar = Node(go, "healthbar", typeof(UISlider), typeof(UISprite));
            Node(bar, "Foreground", typeof(UISprite));
            Label(go, "lbl_role_name");
            for (int i = 0; i < 8; i++) Node(go, "grp_rarity/spr_rarity_" + i, typeof(UISprite));
        });
        Prefab("hud_text", go => go.AddComponent<HUDText>());
        Prefab("bnd_chase", go => go.AddComponent<SphereCollider>().isTrigger = true);

        Prefab("dlg_popup", go =>
        {
            Label(go, "lbl_msg");
            foreach (string b in new[] { "btn_dlg_yes", "btn_dlg_no", "btn_dlg_ok", "btn_dlg_store" })
                Button(go, b, null, null);
        });
        // The three notice prefabs share one builder; only notice_get_item gets an icon, chosen by
        // testing go.name.
        foreach (string n in new[] { "notice", "notice_ribbon", "notice_get_item" })
            Prefab(n, go =>
            {
                Label(go, "lbl_msg");
                if (go.name == "notice_get_item") Node(go, "spr_item_icon", typeof(UISprite));
            });
        Prefab("sitem_store_item", go =>
        {
            go.AddComponent<UIButton>();
            Node(go, "spr_item_icon", typeof(UISprite));
            Label(go, "lbl_item_value");
            Node(go, "spr_cost_icon", typeof(UISprite));
            Label(go, "lbl_cost");
        });

        // The four item-row prefabs differ only in name. Their wear buttons are set before Fill,
        // and the wear labels are the lbl_name children that Button adds.
        foreach (string n in new[] { "sitem_consume_item", "sitem_equip_item", "sitem_quest_item", "sitem_craft_object_item" })
            Prefab(n, go =>
            {
                go.AddComponent<UIButton>();
                var isi = go.AddComponent<ItemScrollItem>();
                for (int i = 0; i < 8; i++) Node(go, "grp_rarity_bar/spr_rarity_" + i, typeof(UISprite));
                isi.m_btn_wear_on = Button(go, "btn_wear_on", null, null).GetComponent<UIButton>();
                isi.m_btn_wear_off = Button(go, "btn_wear_off", null, null).GetComponent<UIButton>();
                isi.m_lbl_wear_on = isi.m_btn_wear_on.GetComponentInChildren<UILabel>();
                isi.m_lbl_wear_off = isi.m_btn_wear_off.GetComponentInChildren<UILabel>();
                Fill(isi);
            });
        Prefab("sitem_albumn", go => { go.AddComponent<AlbumnScrollItem>(); Label(go, "lbl_name"); });
        Prefab("sitem_stage_list", go =>
        {
            var sl = go.AddComponent<StageListScrollItem>();
            // The row's own UIButton click calls OnBtnGo on its StageListScrollItem.
            EventDelegate.Add(go.AddComponent<UIButton>().onClick, new EventDelegate(sl, "OnBtnGo"));
            Fill(sl);
        });
        Prefab("btn_consume_item", go =>
        {
            go.AddComponent<UIButton>();
            go.AddComponent<CooldownBtn>();
            Node(go, "spr_cooldown", typeof(UISprite));
            // The count label is set before Fill, so Fill leaves that field alone.
            var bci = go.AddComponent<BtnConsumeItem>();
            bci.m_lbl_item_cnt = Label(go, "grp_cnt/lbl_item_cnt");
            Fill(bci);
        });
        Prefab("btn_equip_item", go =>
        {
            go.AddComponent<UIButton>();
            go.AddComponent<UISprite>();
            Label(go, "lbl_item_lv");
        });
    }

    static UnityEngine.Object Fallback(string path)
    {
        // A sound path gets a clip named after the part following Sound/; Sound/bgm_lobby gives a
        // clip named bgm_lobby.
        if (path.StartsWith("Sound/"))
            return AudioClip.Create(path.Substring("Sound/".Length), 1f);
        if (!path.StartsWith("ExportedAssets/"))
            return null;

        string name = path.Substring("ExportedAssets/".Length);
        Action<GameObject> build = null;
        // The prefix picks the builder: cha_ for characters, map_ for maps, skill_ for skills,
        // while eff_, projectile_ and item_ get an empty object.
        if (name.StartsWith("cha_")) build = Character;
        else if (name.StartsWith("map_")) build = Map;
        else if (name.StartsWith("skill_")) build = Skill;
        else if (name.StartsWith("eff_") || name.StartsWith("projectile_") || name.StartsWith("item_")) build = go => { };
        if (build == null)
            return null;
        // Prefab registers the result under the requested path, ExportedAssets/ plus name, before
        // returning it.
        return Prefab(name, build);
    }

    static void Character(GameObject go)
    {
        CharacterController cc = go.AddComponent<CharacterController>();
        cc.radius = 0.5f;
        cc.height = 2f;
        Animation anim = go.AddComponent<Animation>();
        var cpd = go.AddComponent<CharacterPrefabData>();
        cpd.f_attack_decision_time = cpd.f_attack_decision_time_2 = cpd.f_attack_decision_time_3 = 0.3f;
        // Race follows the name: cha_f02_ is female, the knight, magician and priest prefixes are
        // male, and anything else is a monster.
        cpd.race_type = go.name.StartsWith("cha_f02_") ? CharacterPrefabData.CHAR_RACE_TYPE.FEMALE
            : go.name.StartsWith("cha_knight") || go.name.StartsWith("cha_magician") || go.name.StartsWith("cha_priest")
            ? CharacterPrefabData.CHAR_RACE_TYPE.MALE : CharacterPrefabData.CHAR_RACE_TYPE.MONSTER;
        // Every ANIM_TYPE gets a blank clip named after it, 1 long for die and 0.5 for the rest,
        // added both to Animation and to CharacterPrefabData.
        foreach (ANIM_TYPE at in Enum.GetValues(typeof(ANIM_TYPE)))
        {
            var clip = new AnimationClip { name = at.ToString(), length = at == ANIM_TYPE.die ? 1f : 0.5f };
            anim.AddClip(clip, clip.name);
            cpd.AddAnimatorClipData(at, clip);
        }
        Node(go, "shadow", typeof(MeshRenderer));
        // Both HUD anchors sit above the character, with the text anchor 0.3 higher than the info
        // bar.
        Node(go, "tag_hud_char_info").transform.localPosition = new Vector3(0f, 2.2f, 0f);
        Node(go, "tag_hud_text").transform.localPosition = new Vector3(0f, 2.5f, 0f);
    }

    /// <summary>A skill emitter carries the skill its name asks for; any other name is an area skill.</summary>
    static void Skill(GameObject go)
    {
        // A melee skill whose name ends in _heavy gets an AP ratio of 150 and any other gets 100,
        // so skill_melee_attack_heavy gives 150.
        if (go.name.StartsWith("skill_melee_attack"))
            go.AddComponent<SkillMeleeAttack>().m_n_ap_ratio = go.name.EndsWith("_heavy") ? 150 : 100;
        else if (go.name.StartsWith("skill_projectile")) go.AddComponent<SkillProjectile>();
        else if (go.name.StartsWith("skill_heal")) go.AddComponent<SkillHeal>();
        else go.AddComponent<SkillBase>();
    }

    /// <summary>A field map: two spawn point groups of three player and four enemy points.</summary>
    static void Map(GameObject go)
    {
        go.AddComponent<MapPrefabInfo>();
        Node(go, "@Meta/GroundForNavMesh/GroundForNavMesh01", typeof(MeshRenderer));
        for (int g = 1; g <= 2; g++)
        {
            for (int i = 1; i <= 3; i++)
                Node(go, "@Meta/pt_group" + g + "/player_pt/spawn_pt" + i).transform.localPosition = new Vector3(2f * (i - 2), 0f, -2f * g);
            for (int i = 1; i <= 4; i++)
                Node(go, "@Meta/pt_group" + g + "/enemy_pt/spawn_pt" + i).transform.localPosition = new Vector3(2f * (i - 2), 0f, 2f * g);
        }
    }
}
