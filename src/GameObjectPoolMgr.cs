using UnityEngine;

public class GameObjectPoolMgr : SingleTon<GameObjectPoolMgr>
{
    /// <summary>
    /// A new copy of the prefab "ExportedAssets/prefab_name", named prefab_name, placed under
    /// tf_parent (the scene root when null) at the given local position and rotation; the prefab's
    /// local scale is kept. Null when the prefab cannot be loaded.
    /// </summary>
    public GameObject Create(string prefab_name, Vector3 v_local_pos, Quaternion q_local_rot, Transform tf_parent, bool b_active = true)
    {
        GameObject prf = SingleTon<ResourcesAssetMgr>.inst.Get(prefab_name) as GameObject;
        if (prf == null)
        {
            Debug.LogError("GameObjectPoolMgr::Create, no prefab: " + prefab_name);
            return null;
        }

        GameObject go = (GameObject)Object.Instantiate(prf);
        go.name = prefab_name;
        go.transform.SetParent(tf_parent, false);
        go.transform.localPosition = v_local_pos;
        go.transform.localRotation = q_local_rot;
        go.SetActive(b_active);
        return go;
    }

    public GameObject Spawn(string prefab_name, Vector3 v_local_pos, Quaternion q_local_rot, Transform tf_parent, bool b_active = true)
    {
        return Create(prefab_name, v_local_pos, q_local_rot, tf_parent, b_active);
    }

    public void Despawn(GameObject go, float f_delay = 0f)
    {
        Destroy(go, f_delay);
    }

    public void Destroy(GameObject go, float f_delay = 0f)
    {
        if (go == null)
            return;
        Object.Destroy(go, f_delay);
    }
}
