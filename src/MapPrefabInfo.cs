/*
 * Reads a map prefab's layout from its @Meta child. On Awake it turns off the renderers of the
 * navmesh ground pieces, registers the children named pt_group, hides them, picks one at random,
 * and builds player and enemy spawn lists from that group's player_pt and enemy_pt children. Later
 * calls hand out spawn points from those lists: in turn over the combined list, at random among
 * the player points, or the last enemy point for a boss. Moving to the next group rebuilds every
 * list. At least one pt_group child must exist under @Meta.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapPrefabInfo : MonoBehaviour
{
    private Transform m_tf_meta;
    private Transform m_tf_player_pt;
    private Transform m_tf_enemy_pt;
    private Transform m_tf_ground_navmesh;
    private Transform m_tf_pt_group;

    private List<Transform> m_l_player_spawn_transforms = new List<Transform>();
    private List<Transform> m_l_enemy_spawn_transforms = new List<Transform>();

    /// <summary>
    /// Index of the last spawn point returned. Changing groups does not reset it, so it carries
    /// over into the new list modulo its size.
    /// </summary>
    [HideInInspector]
    public int m_n_spawnpt_idx = 0;
    [HideInInspector]
    public int m_n_ptgroup_idx = 0;

    public Vector3 camera_follow_preset_position = default(Vector3);

    public Vector3 camera_follow_preset_angle = default(Vector3);

    /// <summary>
    /// Holds the player points followed by the enemy points, in hierarchy order, for the current
    /// group only.
    /// </summary>
    public List<Transform> m_l_spawn_transforms = new List<Transform>();

    public List<Transform> m_l_ptgroup_transforms = new List<Transform>();

    /// <summary>
    /// Groups are registered and all hidden before one is chosen at random; m_n_ptgroup_idx is set
    /// to the chosen group.
    /// </summary>
    private void Awake()
    {
        m_tf_meta = transform.FindChild("@Meta");
        m_tf_ground_navmesh = m_tf_meta.FindChild("GroundForNavMesh");
        DisableGroundNavMeshRenderer(m_tf_ground_navmesh);

        RegisterPtGroups(m_tf_meta);
        HideAllPtGroups();
        m_tf_pt_group = ChoosePtGroup(m_tf_meta);
        // ChoosePtGroup scans the same children in the same order as RegisterPtGroups, so IndexOf
        // finds the chosen group.
        m_n_ptgroup_idx = m_l_ptgroup_transforms.IndexOf(m_tf_pt_group);
        SetSpawnPts(m_tf_pt_group);
    }

    void SetSpawnPts(Transform tf_group)
    {
        m_l_player_spawn_transforms.Clear();
        m_l_enemy_spawn_transforms.Clear();
        m_l_spawn_transforms.Clear();

        // Reads m_tf_pt_group rather than tf_group. Every caller assigns m_tf_pt_group first.
        m_tf_player_pt = m_tf_pt_group.FindChild("player_pt");
        m_tf_enemy_pt = m_tf_pt_group.FindChild("enemy_pt");

        FillSpawnTransformList(m_l_player_spawn_transforms, m_tf_player_pt);
        FillSpawnTransformList(m_l_enemy_spawn_transforms, m_tf_enemy_pt);

        m_l_spawn_transforms.AddRange(m_l_player_spawn_transforms);
        m_l_spawn_transforms.AddRange(m_l_enemy_spawn_transforms);
    }

    public void HideAllPtGroups()
    {
        foreach (Transform tf_child in m_tf_meta)
        {
            if (tf_child.name.StartsWith("pt_group"))
            {
                // Only the active flag changes. Iterating a Transform still visits inactive
                // children, so the spawn lists are not affected.
                tf_child.gameObject.SetActive(false);
            }
        }
    }

    public void ShowAllPtGroups()
    {
        foreach (Transform tf_child in m_tf_meta)
        {
            if (tf_child.name.StartsWith("pt_group"))
            {
                tf_child.gameObject.SetActive(true);
            }
        }
    }

    void RegisterPtGroups(Transform tf_parent)
    {
        m_l_ptgroup_transforms.Clear();

        foreach (Transform tf_child in tf_parent)
        {
            if (tf_child.name.StartsWith("pt_group"))
            {
                m_l_ptgroup_transforms.Add(tf_child);
            }
        }
    }

    public bool IsValid()
    {
        Transform tf_gfng = m_tf_meta.FindChild("GroundForNavMesh");
        if (tf_gfng == null)
        {
            Debug.LogError("GroundForNavMesh is empty, " + transform.gameObject.name);
            return false;
        }

        return true;
    }

    Transform ChoosePtGroup(Transform tf_parent)
    {
        List<Transform> l_tf_ptgroup = new List<Transform>();

        foreach (Transform tf_child in tf_parent)
        {
            if (tf_child.name.StartsWith("pt_group"))
            {
                l_tf_ptgroup.Add(tf_child);
            }
        }

        return l_tf_ptgroup[Random.Range(0, l_tf_ptgroup.Count)];
    }

    void FillSpawnTransformList(List<Transform> l, Transform tf_parent)
    {
        foreach (Transform tf_child in tf_parent)
        {
            if (tf_child.name.StartsWith("spawn_pt"))
            {
                l.Add(tf_child);
            }
        }
    }

    void DisableGroundNavMeshRenderer(Transform tf_parent)
    {
        foreach (Transform tf_child in tf_parent)
        {
            // Only children whose names begin with the parent's name are affected, and each of
            // them needs a MeshRenderer.
            if (tf_child.name.StartsWith(tf_parent.name))
            {
                MeshRenderer mr = tf_child.gameObject.GetComponent<MeshRenderer>();
                mr.enabled = false;
            }
        }
    }

    void FillSpawnPtList(List<Vector3> l, Transform tf_parent)
    {
        foreach (Transform tf_child in tf_parent)
        {
            if (tf_child.name.StartsWith("spawn_pt"))
            {
                l.Add(tf_child.position);
            }
        }
    }

    public Transform[] GetSpawnTransforms()
    {
        return m_l_spawn_transforms.ToArray();
    }

    public Transform GetNextSpawnTransform()
    {
        // The index is incremented before it is read. With three points and the index at 0,
        // successive calls return entries 1, 2, 0, 1, and so on.
        ++m_n_spawnpt_idx;
        m_n_spawnpt_idx %= m_l_spawn_transforms.Count;
        return m_l_spawn_transforms[m_n_spawnpt_idx];
    }

    public Transform GetPlayerSpawnTransform()
    {
        return m_l_player_spawn_transforms[Random.Range(0, m_l_player_spawn_transforms.Count)];
    }

    public Vector3 GetPlayerSpawnPt()
    {
        return GetPlayerSpawnTransform().position;
    }

    public Vector3 GetBossSpawnPt()
    {
        // The boss point is the last child under enemy_pt whose name starts with spawn_pt.
        return m_l_enemy_spawn_transforms[m_l_enemy_spawn_transforms.Count - 1].position;
    }

    public Vector3[] GetEnemySpawnPt()
    {
        List<Vector3> l = new List<Vector3>();
        // Builds a new list of positions from the current enemy_pt on each call, rather than using
        // the cached transforms.
        FillSpawnPtList(l, m_tf_enemy_pt);
        return l.ToArray();
    }

    public Vector3 GetRandomEnemySpawnPt()
    {
        // The integer Random.Range excludes its upper bound, so the last enemy point, the boss
        // point, is never returned here.
        return m_l_enemy_spawn_transforms[Random.Range(0, m_l_enemy_spawn_transforms.Count - 1)].position;
    }

    public Transform GetNextSpawnTransformInNextGroup()
    {
        ++m_n_ptgroup_idx;
        // Wraps around; with three groups, index 2 moves to 0. The new group is not activated.
        m_n_ptgroup_idx %= m_l_ptgroup_transforms.Count;
        m_tf_pt_group = m_l_ptgroup_transforms[m_n_ptgroup_idx];
        SetSpawnPts(m_tf_pt_group);

        // After the lists are rebuilt, this advances the carried-over spawn index within the new
        // group.
        return GetNextSpawnTransform();
    }

    public Transform GetNextSpawnPtGroupTransform()
    {
        ++m_n_ptgroup_idx;
        m_n_ptgroup_idx %= m_l_ptgroup_transforms.Count;
        m_tf_pt_group = m_l_ptgroup_transforms[m_n_ptgroup_idx];
        SetSpawnPts(m_tf_pt_group);

        return m_tf_pt_group;
    }
}
