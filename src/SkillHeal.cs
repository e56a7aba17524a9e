using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Heals the most hurt character of the owner's own side within the owner's chase range, by
/// m_n_ap_ratio percent of the owner's attack. Its targets are the hurt allies in that range.
/// </summary>
public class SkillHeal : SkillBase
{
    protected override List<GameObject> GetAliveTargets()
    {
        List<GameObject> l_targets = new List<GameObject>();
        if (IsOwnerAlive() == false)
            return l_targets;

        var fcm = FieldCharacterMgr.inst;
        var l_same_side = m_fcs_owner.charSide == CHAR_SIDE.Ally ? fcm.m_l_active_aliies : fcm.m_l_active_enemies;
        float f_range = m_fcs_owner.GetChaseRangeRSum() * 0.01f;
        foreach (GameObject go in l_same_side)
        {
            if (go == null || go.IsCharacterAlive() == false)
                continue;

            var fcs = go.GetComponent<FieldCharacterSystem>();
            if (fcs.m_n_hp < fcs.GetHpMaxSum() && Vector3.Distance(go.transform.position, m_go_owner.transform.position) <= f_range)
                l_targets.Add(go);
        }
        return l_targets;
    }

    public override void Emit()
    {
        if (IsOwnerAlive() == false)
            return;

        FieldCharacterSystem fcs_most_hurt = null;
        foreach (GameObject go in GetAliveTargets())
        {
            var fcs = go.GetComponent<FieldCharacterSystem>();
            if (fcs_most_hurt == null || fcs.m_n_hp * fcs_most_hurt.GetHpMaxSum() < fcs_most_hurt.m_n_hp * fcs.GetHpMaxSum())
                fcs_most_hurt = fcs;
        }

        if (fcs_most_hurt != null)
            fcs_most_hurt.Heal(m_fcs_owner.GetApSum(m_n_ap_ratio));
    }
}
