using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A skill emitter on a character. It is ready when its cool time has passed and a character of
/// the other side stands within the owner's skill range box (m_f_skill_range_x by
/// m_f_skill_range_z around the owner). This base skill hits every such character (an area
/// skill) at m_n_ap_ratio percent of the owner's attack.
/// </summary>
public class SkillBase : MonoBehaviour
{
    public int m_n_id;
    public int m_n_ap_ratio = 100;

    protected GameObject m_go_owner;
    protected FieldCharacterSystem m_fcs_owner;
    protected float m_f_next_emit_time;

    public void Open(int n_skill_id, GameObject go_owner)
    {
        m_n_id = n_skill_id;
        m_go_owner = go_owner;
        m_fcs_owner = go_owner.GetComponent<FieldCharacterSystem>();
        m_f_next_emit_time = Time.time;
    }

    public void Close()
    {
        m_go_owner = null;
        m_fcs_owner = null;
    }

    protected bool IsOwnerAlive()
    {
        return m_fcs_owner != null && m_fcs_owner.IsAlive();
    }

    public bool IsEmittable()
    {
        if (IsOwnerAlive() == false || Time.time < m_f_next_emit_time)
            return false;

        return GetAliveTargetCnt() > 0;
    }

    public int GetAliveTargetCnt()
    {
        return GetAliveTargets().Count;
    }

    protected virtual List<GameObject> GetAliveTargets()
    {
        List<GameObject> l_targets = new List<GameObject>();
        if (IsOwnerAlive() == false)
            return l_targets;

        var fcm = FieldCharacterMgr.inst;
        var l_other_side = m_fcs_owner.charSide == CHAR_SIDE.Ally ? fcm.m_l_active_enemies : fcm.m_l_active_aliies;
        Vector3 v_owner = m_go_owner.transform.position;
        foreach (GameObject go in l_other_side)
        {
            if (go == null || go.IsCharacterAlive() == false)
                continue;

            Vector3 v = go.transform.position - v_owner;
            if (Mathf.Abs(v.x) <= m_fcs_owner.m_f_skill_range_x && Mathf.Abs(v.z) <= m_fcs_owner.m_f_skill_range_z)
                l_targets.Add(go);
        }
        return l_targets;
    }

    public float GetRatioAppliedScaledReadyTime()
    {
        return m_fcs_owner.m_f_skill_ready_time;
    }

    /// <summary>
    /// The cool time starts when the skill gets ready, so it cannot be chosen again before it fires.
    /// </summary>
    public void Ready()
    {
        m_f_next_emit_time = Time.time + GetRatioAppliedScaledReadyTime() + m_fcs_owner.m_f_skill_cooltime;
    }

    /// <summary>
    /// The targets Emit hits; single-target skills override this with GetNearestTarget.
    /// </summary>
    protected virtual List<GameObject> GetEmitTargets()
    {
        return GetAliveTargets();
    }

    protected List<GameObject> GetNearestTarget()
    {
        List<GameObject> l_nearest = new List<GameObject>();
        float f_nearest = float.MaxValue;
        foreach (GameObject go in GetAliveTargets())
        {
            float f = Vector3.Distance(go.transform.position, m_go_owner.transform.position);
            if (f < f_nearest)
            {
                f_nearest = f;
                l_nearest.Clear();
                l_nearest.Add(go);
            }
        }
        return l_nearest;
    }

    public virtual void Emit()
    {
        if (IsOwnerAlive() == false)
            return;

        foreach (GameObject go in GetEmitTargets())
        {
            DamageTarget(go, m_n_ap_ratio, false);

            if (m_fcs_owner.m_f_skill_cc_time > 0f)
                AffectMgr.inst.CreateAffect("affect_hitback_cc", m_go_owner, go, new object[] { m_fcs_owner.m_f_skill_cc_time }, m_fcs_owner.m_f_skill_cc_time);
        }
    }

    /// <summary>
    /// The owner's attack at n_ratio percent, varied by up to 10% either way; a critical (chance
    /// GetCprSum percent) doubles it.
    /// </summary>
    protected void DamageTarget(GameObject go_target, int n_ratio, bool b_by_user_touch)
    {
        int n_ap = m_fcs_owner.GetApSum(n_ratio);
        n_ap = Random.Range(n_ap * 9 / 10, n_ap * 11 / 10 + 1);

        bool b_crit = DbMgr.inst.GetProbOfPercent(m_fcs_owner.GetCprSum());
        if (b_crit)
            n_ap *= 2;

        AffectMgr.inst.CreateAffect("affect_damage", m_go_owner, go_target, new object[] { n_ap, b_crit, b_by_user_touch });
    }
}
