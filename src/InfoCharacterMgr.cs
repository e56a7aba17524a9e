/*
 * Spawns display characters from the object pool under the hero map, tags each with a role through
 * an InfoCharacterSystem component and tracks them in one active list. Lookups search that list by
 * role or by name prefix, and Close returns every tracked object to the pool and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class InfoCharacterMgr : SingleTon<InfoCharacterMgr> {
    /// <summary>
    /// Every character made by CreateCharacter is added here; Close and DestroyCharacter are the
    /// calls that remove them.
    /// </summary>
    public List<GameObject> m_l_actives = new List<GameObject>();

    public GameObject CreatePlayerOnLobby(int n_level) {
        string prf_name = SingleTon<DbMgr>.inst.GetPlayerPrefabName(n_level);
        // Uses spawn point 1 on the hero map; the position is set again in world space after
        // creation.
        Vector3 v3 = SingleTon<MapMgr>.inst.GetHeroMapSpawnPointPos(1);
        Quaternion q = new Quaternion(0.0f, 180.0f, 0.0f, 0.0f);

        GameObject go_char = CreateCharacter(
            prf_name,
            v3,
            q,
            SingleTon<MapMgr>.inst.m_hero_map.transform,
            CHAR_ROLE.Player
        );
        go_char.transform.position = v3;
        go_char.transform.rotation = q;
        go_char.SafeAddComponent<SpinWithMouse>();

        return go_char;
    }

    /// <summary>
    /// The prefab follows the saved user level, and the position is then reapplied as local to the
    /// hero map, so v3_pos is read relative to that parent.
    /// </summary>
    public GameObject CreatePlayerOnStory(Vector3 v3_pos, Vector3 v3_rot) {
        string prf_name = SingleTon<DbMgr>.inst.GetPlayerPrefabName(
            SingleTon<GlobalApp>.inst.userLevel
        );

        Quaternion q = Quaternion.identity;
        q.eulerAngles = v3_rot;

        GameObject go_char = CreateCharacter(
            prf_name, 
            v3_pos, 
            q, 
            SingleTon<MapMgr>.inst.m_hero_map.transform, 
            CHAR_ROLE.Player
        );

        go_char.transform.localPosition = v3_pos;
        go_char.transform.rotation = q;
        return go_char;
    }

    public GameObject CreatCharacterOnStory(
        string prf_name, Vector3 v3_pos, Vector3 v3_rot, CHAR_ROLE cr
    ) {
        Quaternion q = Quaternion.identity;
        q.eulerAngles = v3_rot;

        GameObject go_char = CreateCharacter(
            prf_name,
            v3_pos,
            q,
            SingleTon<MapMgr>.inst.m_hero_map.transform,
            cr
        );

        go_char.transform.localPosition = v3_pos;
        go_char.transform.rotation = q;
        return go_char;
    }

    public GameObject CreateCharacter(
        string prf_name, 
        Vector3 v3, 
        Quaternion q, 
        Transform tf_parent, 
        CHAR_ROLE cr
    ) {
        // Taken from the pool manager. The role is stored on the added InfoCharacterSystem so that
        // GetCharacter(CHAR_ROLE) can find it.
        GameObject go_char = SingleTon<GameObjectPoolMgr>.inst.Create(
            prf_name, v3, q, tf_parent, true
        );
 
        InfoCharacterSystem ics = go_char.SafeAddComponent<InfoCharacterSystem>();
        ics.Open(cr);

        m_l_actives.Add(go_char);
        return go_char;
    }

    public void DestroyCharacter(GameObject go_char) {
        m_l_actives.Remove(go_char);

        go_char.RemoveComponent<SpinWithMouse>();
        go_char.RemoveComponent<InfoCharacterSystem>();

        InfoCharacterSystem ics = go_char.GetComponent<InfoCharacterSystem>();
        ics.FinalizeCharacter();

        go_char.RemoveComponent<InfoCharacterSystem>();

        SingleTon<GameObjectPoolMgr>.inst.Destroy(go_char, 0f);
    }

    /// <summary>
    /// Despawns every tracked character and only then clears the list, so the list is not changed
    /// while it is being iterated.
    /// </summary>
    public void Close() {
        foreach (GameObject go_char in m_l_actives)
        {
            SingleTon<GameObjectPoolMgr>.inst.Despawn(go_char, 0f);
        }

        m_l_actives.Clear();
    }

    /// <summary>
    /// Returns the first tracked character with that role, or null if none matches.
    /// </summary>
    public GameObject GetCharacter(CHAR_ROLE cr) {
        GameObject go_char_return = null;

        foreach (GameObject go_char in m_l_actives) {
            InfoCharacterSystem ics = go_char.GetComponent<InfoCharacterSystem>();
            if (ics.m_role == cr) {
                go_char_return = go_char;
                break;
            }
        }

        return go_char_return;
    }

    public GameObject GetCharacter(string prf_name) {
        GameObject go_char_return = null;

        foreach (GameObject go_char in m_l_actives) {
            // A prefix match, so the first tracked object whose name begins with prf_name wins,
            // even when a longer name also fits.
            if (go_char.name.StartsWith(prf_name)) {
                go_char_return = go_char;
                break;
            }
        }

        return go_char_return;
    }
}
