/*
 * Keeps track of the characters spawned on the field map in two lists, allies and enemies, plus a
 * reference to the player, and runs group operations over them. CreateCharacter takes an instance
 * from the object pool under the field map, initializes it and files it by the side its
 * FieldCharacterSystem reports. DestroyCharacter and Close reverse this by finalizing characters
 * and returning them to the pool. The other methods read the same lists to drive each character's
 * FSMOwner, find the nearest opponent by nav mesh distance, apply area damage and total up damage
 * per second, so their results reflect only what those lists hold.
 */
using UnityEngine;
using System.Collections.Generic;
using NodeCanvas.StateMachines;

public class FieldCharacterMgr : SingleTon<FieldCharacterMgr>
{

    public GameObject		m_player;

    /// <summary>
    /// The list a character joins depends on the charSide its component reports after
    /// InitCharacter, not on the role passed in. Any side other than Ally ends up in the enemies
    /// list.
    /// </summary>
    public List<GameObject> m_l_active_aliies = new List<GameObject>();
    public List<GameObject> m_l_active_enemies = new List<GameObject>();

	// Use this for initialization
	public FieldCharacterMgr()
    {
	}

    public void StartAllFSM()
    {
        // The lists are merged so that allies are visited before enemies. Every listed character
        // is expected to carry an FSMOwner component.
        List<GameObject> l_go_chr = new List<GameObject>();
        l_go_chr.AddRange(m_l_active_aliies);
        l_go_chr.AddRange(m_l_active_enemies);

        foreach (GameObject go_chr in l_go_chr)
        {
            FSMOwner fsmOwner = go_chr.GetComponent<FSMOwner>();
            fsmOwner.StartBehaviour();
        }
    }

    public void StopAllFSM()
    {
        List<GameObject> l_go_chr = new List<GameObject>();
        l_go_chr.AddRange(m_l_active_aliies);
        l_go_chr.AddRange(m_l_active_enemies);

        foreach (GameObject go_chr in l_go_chr)
        {
            FSMOwner fsmOwner = go_chr.GetComponent<FSMOwner>();
            fsmOwner.StopBehaviour();
        }
    }

    public void PauseAllFsm()
    {
        List<GameObject> l_go_chr = new List<GameObject>();
        l_go_chr.AddRange(m_l_active_aliies);
        l_go_chr.AddRange(m_l_active_enemies);

        foreach (GameObject go_chr in l_go_chr)
        {
            FSMOwner fsmOwner = go_chr.GetComponent<FSMOwner>();
            fsmOwner.PauseBehaviour();
        }
    }

    /// <summary>
    /// Each character is finalized and then despawned before its list is cleared, and the player
    /// reference is dropped along with the allies.
    /// </summary>
    public void Close()
    {
        foreach (GameObject go_chr in m_l_active_aliies)
        {
            go_chr.FinalizeCharacter();
            SingleTon<GameObjectPoolMgr>.inst.Despawn(go_chr);
        }
        m_l_active_aliies.Clear();
        m_player = null;

        foreach (GameObject go_chr in m_l_active_enemies)
        {
            go_chr.FinalizeCharacter();
            SingleTon<GameObjectPoolMgr>.inst.Despawn(go_chr);
        }
        m_l_active_enemies.Clear();
    }

    /// <summary>
    /// The prefab name comes from the user level instead of the character id. Because it is passed
    /// in explicitly, the data row lookup in CreateCharacter is skipped. The Player role makes
    /// CreateCharacter store the result in m_player.
    /// </summary>
    public GameObject CreatePlayerCharacter(Vector3 v3, Quaternion q)
    {
        // player uses user info. char and level.
        string player_prf_name = SingleTon<DbMgr>.inst.GetPlayerPrefabName(SingleTon<GlobalApp>.inst.m_lsd.n_user_level);
        GameObject go_player = CreateCharacter(SingleTon<GlobalApp>.inst.m_lsd.n_user_char_id, SingleTon<GlobalApp>.inst.m_lsd.n_user_level, v3, q, CHAR_ROLE.Player, player_prf_name);

        return go_player;
    }

    public GameObject CreateCharacterWithSide(int n_char_id, int n_char_lv, Vector3 v3, Quaternion q, CHAR_SIDE char_side = CHAR_SIDE.Ally, string char_prf_name = "")
    {
        // Only Enemy maps to the Enemy role; every other side becomes Ally.
        CHAR_ROLE cr = CHAR_ROLE.Ally;
        if (char_side == CHAR_SIDE.Enemy)
        {
            cr = CHAR_ROLE.Enemy;
        }

        return CreateCharacter(n_char_id, n_char_lv, v3, q, cr, char_prf_name);
    }

    public GameObject CreateCharacter(int n_char_id, int n_level, Vector3 v3, Quaternion q, CHAR_ROLE char_role, string char_prf_name = "")
    {
        string str_prf_name = char_prf_name;
        // A null or empty name falls back to the prf_name column of the character's data row.
        if (string.IsNullOrEmpty(char_prf_name))
        {
            // get prf name.
            str_prf_name = SingleTon<DbMgr>.inst.GetCharacterDataRow(n_char_id).prf_name;
        }

        GameObject go_chr = SingleTon<GameObjectPoolMgr>.inst.Spawn(str_prf_name, v3, q, SingleTon<MapMgr>.inst.m_field_map.transform);
        go_chr.InitCharacter(n_char_id, n_level, char_role);
        FieldCharacterSystem fcs = go_chr.GetComponent<FieldCharacterSystem>();
        // The prefab name is kept on the component so the character can be identified later.
        fcs.m_prf_name = str_prf_name;
        if (fcs.charRole == CHAR_ROLE.Player)
        {
            m_player = go_chr;
        }

        if (fcs.charSide == CHAR_SIDE.Ally)
        {
            m_l_active_aliies.Add(go_chr);
        }
        else
        {
            m_l_active_enemies.Add(go_chr);
        }

        return go_chr;
    }

    public void DestroyCharacter(GameObject go_char)
    {
        FieldCharacterSystem fcs = go_char.GetComponent<FieldCharacterSystem>();

        // The side is read from the component, so a character is removed from whichever list
        // matches its current charSide.
        if (fcs.charSide == CHAR_SIDE.Ally)
        {
            m_l_active_aliies.Remove(go_char);

            // m_player is cleared whenever the destroyed ally has the Player role.
            if (m_player && fcs.charRole == CHAR_ROLE.Player)
            {
                m_player = null;
            }
        }
        else if(fcs.charSide == CHAR_SIDE.Enemy)
        {
            m_l_active_enemies.Remove(go_char);
        }
        
        // The character is finalized before its component is removed and before it goes back to
        // the pool.
        go_char.FinalizeCharacter();
        // remove fcs component cause keeping removes fsm owner. for flow.
        go_char.RemoveComponent<FieldCharacterSystem>();
        SingleTon<GameObjectPoolMgr>.inst.Despawn(go_char);
    }

    /// <summary>
    /// HP is forced to zero and the die event is sent, but the enemies stay in the list here.
    /// </summary>
    public void KillAllEnemies()
    {
        foreach (GameObject go_chr in m_l_active_enemies)
        {
            FieldCharacterSystem fcs = go_chr.GetComponent<FieldCharacterSystem>();
            fcs.m_n_hp = 0;
            // to make animation disabled.
            fcs.SendDieEvent();
        }
    }

    public void RevivePlayer()
    {

    }

    /// <summary>
    /// Returns null when the source is on neither side, or when no opponent is alive with its nav
    /// mesh agent enabled.
    /// </summary>
    public GameObject GetClosestOtherSideChar(FieldCharacterSystem fcs_src)
    {
        GameObject ret_v = null;
        if (fcs_src.charSide == CHAR_SIDE.Ally)
        {
            ret_v = GetClosestOne(ref m_l_active_enemies, fcs_src.transform);
        }
        else if (fcs_src.charSide == CHAR_SIDE.Enemy)
        {
            ret_v = GetClosestOne(ref m_l_active_aliies, fcs_src.transform);
        }

        return ret_v;
    }

    GameObject GetClosestOne(ref List<GameObject> l, Transform tf_src)
    {
        GameObject ret_v = null;
        foreach (GameObject item in l)
        {
            if (!item.IsCharacterAlive() || !item.IsNavMeshAgentEnabled()) continue;
            // The distance to the current best is recalculated on each comparison. Only a strictly
            // shorter distance replaces it, so on a tie the earlier list entry wins.
            if (ret_v == null || Utility.GetDistanceOnNavMesh(tf_src.gameObject, ret_v) > Utility.GetDistanceOnNavMesh(tf_src.gameObject, item))
            {
                ret_v = item;
            }

        }

        return ret_v;
    }

    // damage to all enemy like fire attack.
    public void DamageAllEnemies(int n_ap)
    {
        // The 2 second stun is used both as the hit-back payload and as the last argument to
        // CreateAffect.
        float f_stun_dur = 2f;

        // The player is recorded as the damage source, and this is null when no player exists.
        GameObject go_src = m_player;
        List<object> kl_damage = new List<object>();
        kl_damage.Add(n_ap);
        List<object> kl_hit_back = new List<object>();
        kl_hit_back.Add(f_stun_dur);

        foreach (GameObject go_chr in m_l_active_enemies)
        {
            // The payload lists are built once, and ToArray gives each affect its own array.
            SingleTon<AffectMgr>.inst.CreateAffect("affect_damage", go_src, go_chr, kl_damage.ToArray());
            SingleTon<AffectMgr>.inst.CreateAffect("affect_hitback_cc", go_src, go_chr, kl_hit_back.ToArray(), f_stun_dur);
        }
    }

    /// <summary>
    /// Each character adds ap / (cooltime + ready time). For example, ap 30 with cooltime 2 and
    /// ready time 1 adds 10. A zero denominator makes the float sum infinite, or NaN when ap is
    /// also 0.
    /// </summary>
    float _GetDps(ref List<GameObject> l)
    {
        float f_dps = 0f;
        foreach (GameObject item in l)
        {
            FieldCharacterSystem fcs = item.GetComponent<FieldCharacterSystem>();

            int n_ap = fcs.m_n_ap;
            float f_cooltime = fcs.m_f_skill_cooltime;
            f_cooltime += fcs.m_f_skill_ready_time;
            f_dps += (float)n_ap / f_cooltime;
        }

        return f_dps;
    }

    public float GetDps(CHAR_SIDE char_side)
    {
        float f_dps = 0f;
        // A side that is neither Ally nor Enemy returns 0.
        if (char_side == CHAR_SIDE.Ally)
        {
            f_dps = _GetDps(ref m_l_active_aliies);
        }
        else if (char_side == CHAR_SIDE.Enemy)
        {
            f_dps = _GetDps(ref m_l_active_enemies);
        }

        return f_dps;
    }

    public GameObject GetCharacter(CHAR_ROLE cr)
    {
        GameObject ret_v = null;
        List<GameObject> l_go_chr = new List<GameObject>();
        l_go_chr.AddRange(m_l_active_aliies);
        l_go_chr.AddRange(m_l_active_enemies);

        foreach (GameObject go_chr in l_go_chr)
        {
            FieldCharacterSystem fsc = go_chr.GetComponent<FieldCharacterSystem>();
            // This compares the m_role field, not charRole, and returns the first match with
            // allies checked first.
            if (fsc.m_role == cr)
            {
                ret_v = go_chr;
                break;
            }
        }

        return ret_v;
    }

    public GameObject GetCharacter(string prf_name)
    {
        GameObject ret_v = null;
        List<GameObject> l_go_chr = new List<GameObject>();
        l_go_chr.AddRange(m_l_active_aliies);
        l_go_chr.AddRange(m_l_active_enemies);

        foreach (GameObject go_chr in l_go_chr)
        {
            // Matching is by name prefix and the first hit wins, so an empty prf_name matches the
            // first listed character.
            if (go_chr.name.StartsWith(prf_name))
            {
                ret_v = go_chr;
                break;
            }
        }

        return ret_v;
    }

    public int GetAliveSameSideCharCnt(CHAR_SIDE charSide)
    {
        // Every side other than Ally is counted as enemies.
        if (charSide == CHAR_SIDE.Ally) return GetAliveAllyCnt();

        return GetAliveEnemyCnt();
    }

    public int GetAliveAllyCnt()
    {
        // These counts are list sizes. Characters killed but not yet destroyed are still counted,
        // because IsCharacterAlive is not checked.
        return m_l_active_aliies.Count;
    }

    public int GetAliveEnemyCnt()
    {
        return m_l_active_enemies.Count;
    }
}
