using UnityEngine;

/// <summary>
/// Skill emitters are pooled objects under their owner, named after the skill's prefab.
/// </summary>
public class SkillMgr : SingleTon<SkillMgr>
{
    public GameObject CreateSkillEmitter(string prf_name, Transform tf_parent)
    {
        GameObject go = GameObjectPoolMgr.inst.Spawn(prf_name, Vector3.zero, Quaternion.identity, tf_parent);
        go.name = prf_name;

        // A placeholder emitter without a skill gets the class its name asks for; any other name is
        // an area skill.
        if (go.GetComponent<SkillBase>() == null)
        {
            if (prf_name.StartsWith("skill_melee_attack"))
                go.AddComponent<SkillMeleeAttack>();
            else if (prf_name.StartsWith("skill_projectile"))
                go.AddComponent<SkillProjectile>();
            else if (prf_name.StartsWith("skill_heal"))
                go.AddComponent<SkillHeal>();
            else
                go.AddComponent<SkillBase>();
        }
        return go;
    }

    public void DestroySkillEmitter(GameObject go)
    {
        GameObjectPoolMgr.inst.Despawn(go);
    }
}
