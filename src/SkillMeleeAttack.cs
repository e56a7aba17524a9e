using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The melee skill: it strikes the nearest target in range. The user can also fire it by touching
/// the screen, at most once per m_f_touch_cool_time seconds; a touch ignores defence.
/// </summary>
public class SkillMeleeAttack : SkillBase
{
    public float m_f_touch_cool_time = 0.3f;

    private float m_f_next_touch_time;

    protected override List<GameObject> GetEmitTargets()
    {
        return GetNearestTarget();
    }

    public bool IsEmitableByUserTouch()
    {
        if (IsOwnerAlive() == false || Time.time < m_f_next_touch_time)
            return false;

        return GetAliveTargetCnt() > 0;
    }

    public void EmitByUserTouch()
    {
        m_f_next_touch_time = Time.time + m_f_touch_cool_time;

        foreach (GameObject go in GetNearestTarget())
            DamageTarget(go, m_n_ap_ratio, true);
    }
}
