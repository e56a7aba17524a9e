using UnityEngine;

/// <summary>
/// Gameplay affects applied to a character at once. Not to be confused with EffectMgr, which shows
/// visual effects.
/// "affect_damage": args { int n_ap [, bool b_crit [, bool b_by_user_touch]] } goes through the
/// target's ApplyDamage. "affect_hitback_cc": sends the target's hit event for f_duration seconds.
/// </summary>
public class AffectMgr : SingleTon<AffectMgr>
{
    public void CreateAffect(string affect_name, GameObject go_src, GameObject go_dst, object[] args, float f_duration = 0f)
    {
        // Dead or despawned targets take no affect, so a hit never wakes a dying character's FSM.
        if (go_dst == null || go_dst.IsCharacterAlive() == false)
            return;

        var fcs = go_dst.GetComponent<FieldCharacterSystem>();
        if (fcs == null)
            return;

        if (affect_name == "affect_damage")
        {
            int n_ap = System.Convert.ToInt32(args[0]);
            bool b_crit = args.Length > 1 && (bool)args[1];
            bool b_by_user_touch = args.Length > 2 && (bool)args[2];
            fcs.ApplyDamage(n_ap, b_crit, b_by_user_touch);
        }
        else if (affect_name == "affect_hitback_cc")
        {
            fcs.SendHitEvent(f_duration);
        }
        else
        {
            Debug.LogError("AffectMgr::CreateAffect, unknown affect: " + affect_name);
        }
    }
}
