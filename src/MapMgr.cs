/*
 * Holds the game's map objects and switches which one is visible. The hero, album and intro maps
 * are scene objects kept across scene loads. The field map is taken from the object pool on each
 * CreateFieldMap call and returned through DestroyFieldMap. ShowMap first hides every map and then
 * activates the requested one, so StoryMap or NONE leaves all maps hidden.
 */
using UnityEngine;

public class MapMgr : SingleTon<MapMgr>
{
    public enum MAP_TYPE
    {
        NONE,

        FieldMap,
        HeroMap,
        AlbumnMap,
        StoryMap,
        IntroMap,
    }

    public GameObject m_field_map;
    public GameObject m_hero_map;
    public GameObject m_albumn_map;
    public GameObject m_intro_map;

    private void Awake()
    {
        // The field map is not marked here, because it is created and released through the pool.
        MonoBehaviour.DontDestroyOnLoad(m_hero_map);
        MonoBehaviour.DontDestroyOnLoad(m_albumn_map);
        MonoBehaviour.DontDestroyOnLoad(m_intro_map);
    }

    public GameObject CreateFieldMap(string str_name)
    {
        m_field_map = GameObjectPoolMgr.inst.Create(str_name, Vector3.zero, Quaternion.identity, null, true);
        // The pooled object is detached and moved to the origin, whatever state the pool left it
        // in.
        m_field_map.transform.parent = null;
        m_field_map.transform.position = Vector3.zero;

        MapPrefabInfo mi = m_field_map.GetComponent<MapPrefabInfo>();
        // On failure the caller gets null, but m_field_map still refers to the created object.
        if (!mi.IsValid())
            return null;

        return m_field_map;
    }

    public void DestroyFieldMap(GameObject go_map, float f_time = 0f)
    {
        GameObjectPoolMgr.inst.Destroy(go_map, f_time);
        // The reference is cleared even if go_map is a different object from m_field_map.
        m_field_map = null;
    }

    public void ShowMap(MapMgr.MAP_TYPE mp)
    {
        HideAllMap();
        if (mp == MapMgr.MAP_TYPE.FieldMap)
        {
            this.m_field_map.SetActive(true);
            return;
        }
        if (mp == MapMgr.MAP_TYPE.HeroMap)
        {
            this.m_hero_map.SetActive(true);
            return;
        }
        if (mp == MapMgr.MAP_TYPE.AlbumnMap)
        {
            this.m_albumn_map.SetActive(true);
            return;
        }
        if (mp == MapMgr.MAP_TYPE.IntroMap)
        {
            this.m_intro_map.SetActive(true);
        }
    }

    public void HideAllMap()
    {
        // The field map can be null between DestroyFieldMap and the next CreateFieldMap. The other
        // three maps are used without a null check.
        if (m_field_map != null)
        {
            this.m_field_map.SetActive(false);
        }
        
        this.m_hero_map.SetActive(false);
        this.m_albumn_map.SetActive(false);
        this.m_intro_map.SetActive(false);
    }

    public Transform GetHeroMapSpawnPoint(int n_id)
    {
        // Searches at any depth for a child named "spawnpt_" plus the id; for example, id 3 looks
        // for "spawnpt_3".
        return TransformEx.FindRecursively(m_hero_map.transform, "spawnpt_" + n_id);
    }

    public Vector3 GetHeroMapSpawnPointPos(int n_id)
    {
        Transform tf = TransformEx.FindRecursively(m_hero_map.transform, "spawnpt_" + n_id);

        if (tf == null)
            return Vector3.zero;

        return tf.position;
    }

    // 레벨 로드 끝나면
    private void OnLevelWasLoaded(int level)
    {
        Debug.Log("OK: level was loaded, level : " + Application.loadedLevelName);
        // Runs after every level load, so it replaces whatever ambient light the loaded scene set.
        RenderSettings.ambientLight = new Color(0.8f, 0.59f, 0.49f);
        Debug.Log("OK: ambientLight was modified, Color(0.8f, 0.59f, 0.49f)");
    }

    public void SetActiveHeroMapModule(bool b)
    {
        // Modules must be a direct child of the hero map.
        Transform tf = m_hero_map.transform.FindChild("Modules");
        tf.gameObject.SetActive(b);
    }
}
