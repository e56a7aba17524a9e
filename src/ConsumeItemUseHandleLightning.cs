using UnityEngine;

/// <summary>
/// Lightning: every enemy takes one and a half times the player's attack (ten percent more per
/// item level) and is stunned for m_f_stun_time seconds.
/// </summary>
public class ConsumeItemUseHandleLightning : ConsumeItemUseHandleBase
{
    public float m_f_stun_time = 4f;

    public static string GetItemDesc()
    {
        return SingleTon<LocaleMgr>.inst.Get("ITEM_DESC_" + ITEM_ID.Consume_Lightning);
    }

    protected override void Use(FieldCharacterSystem fcs_player, int n_item_lv)
    {
        int n_ap = fcs_player.GetApSum(150 + n_item_lv * 10);
        var l_enemies = new System.Collections.Generic.List<GameObject>(FieldCharacterMgr.inst.m_l_active_enemies);
        foreach (GameObject go in l_enemies)
        {
            AffectMgr.inst.CreateAffect("affect_damage", fcs_player.gameObject, go, new object[] { n_ap });
            AffectMgr.inst.CreateAffect("affect_hitback_cc", fcs_player.gameObject, go, new object[] { m_f_stun_time }, m_f_stun_time);
        }
    }
}
