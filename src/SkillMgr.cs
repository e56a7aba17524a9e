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
        return go;
    }

    public void DestroySkillEmitter(GameObject go)
    {
        GameObjectPoolMgr.inst.Despawn(go);
    }
}
