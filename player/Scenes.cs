/*
 * Registers scene builders with Engine and makes each scene's objects in code. The start scene
 * builds the managers kept across levels, filling each data table from XML in DataDir before DbMgr
 * is added. The lobby adds cameras, maps and GUI once, and the Empty scene adds cameras and a
 * TestMap. DataDir and ToolMode must be set before "Start" is built. Several objects are made
 * inactive and switched on only after their fields are set, because Unity defers Awake on an
 * inactive object until it is activated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using static Editor;

/// <summary>
/// The scenes the code loads: the first scene (what EntryPoint's Start needs), "Lobby", "Empty"
/// (TOOL mode) and the field maps' nav mesh levels.
/// </summary>
public static class Scenes
{
    public static string DataDir;
    public static bool ToolMode;

    /// <summary>
    /// Each name must be a type in DbMgr's assembly with a public items field, read from
    /// DataDir/&lt;name&gt;.xml.
    /// </summary>
    static readonly string[] s_tables =
    {
        "ItemDataTable", "CharacterDataTable", "CharStatBaseDataTable", "SkillDataTable", "StageDataTable",
        "StoryDataTable", "ShopItemDataTable", "CraftDataTable", "CameraFollowPresetDataTable", "LocalizationDataTable",
    };

    // Managers the scenes keep across levels; the rest are made on first use by SingleTon.
    static readonly Type[] s_kept_mgrs =
    {
        typeof(GameObjectPoolMgr), typeof(FieldCharacterMgr), typeof(InfoCharacterMgr), typeof(AlbumnCharacterMgr),
        typeof(StageMgr), typeof(PopupDlgMgr), typeof(NoticeMgr), typeof(PlatformMgr), typeof(EffectMgr),
        typeof(AffectMgr), typeof(ItemMgr), typeof(SkillMgr), typeof(FsmMgr), typeof(NavMeshMgr),
    };

    public static void Register()
    {
        Engine.RegisterScene("Start", BuildStart);
        Engine.RegisterScene("Lobby", BuildLobby);
        Engine.RegisterScene("Empty", BuildEmpty);
        // The map levels register builders that add nothing.
        Engine.RegisterScene("map_1", () => { });
        Engine.RegisterScene("map_2", () => { });
    }

    static GameObject Kept(string name)
    {
        var go = new GameObject(name);
        UnityEngine.Object.DontDestroyOnLoad(go);
        return go;
    }

    static void BuildStart()
    {
        GameObject app = Kept("GlobalApp");
        // The object stays inactive until the mode is set, so GlobalApp's Awake already sees it.
        app.SetActive(false);
        app.AddComponent<GlobalApp>().m_app_mode = ToolMode ? GlobalApp.APP_MODE.TOOL : GlobalApp.APP_MODE.APP;
        app.SetActive(true);

        // The tables must be filled before DbMgr.Awake reads them.
        GameObject db = Kept("DbMgr");
        db.SetActive(false);
        foreach (string table in s_tables)
            LoadTable(db.AddComponent(FindType(table)));
        db.AddComponent<DbMgr>();
        db.SetActive(true);

        Kept("LocaleMgr").AddComponent<LocaleMgr>();
        Kept("GameStateMgr").AddComponent<GameStateMgr>();

        GameObject ram = Kept("ResourcesAssetMgr");
        ram.SetActive(false);
        Node(ram, "Pool", typeof(UnityObjectPoolMgr));
        ram.AddComponent<ResourcesAssetMgr>();
        ram.SetActive(true);

        // Each manager gets its own kept object named after its type, e.g. one named "StageMgr".
        foreach (Type t in s_kept_mgrs)
            Kept(t.Name).AddComponent(t);

        // EntryPoint is made after every manager and is not kept, so a level load removes it.
        new GameObject("EntryPoint").AddComponent<EntryPoint>();
    }

    static Type FindType(string name)
    {
        // Assembly.GetType takes a full type name and returns null when none matches.
        return typeof(DbMgr).Assembly.GetType(name);
    }

    /// <summary>
    /// Replaces the table's items with the XML file named after its type, e.g.
    /// DataDir/SkillDataTable.xml deserialized as the items field's list type; File.OpenRead throws
    /// when the file is missing.
    /// </summary>
    static void LoadTable(Component table)
    {
        var f = table.GetType().GetField("items");
        string path = Path.Combine(DataDir, table.GetType().Name + ".xml");
        using (var stream = File.OpenRead(path))
            f.SetValue(table, new XmlSerializer(f.FieldType).Deserialize(stream));
    }

    /// <summary>
    /// The lobby's objects are kept across the nav mesh levels a stage loads, so loading the
    /// lobby again finds them in place.
    /// </summary>
    static void BuildLobby()
    {
        // A GuiMgr left from an earlier lobby load means everything is already in place.
        if (UnityEngine.Object.FindObjectOfType<GuiMgr>() != null)
            return;

        BuildCameras();
        BuildMaps();
        Gui.Build(Kept("UI Root"));
    }

    static void BuildCameras()
    {
        GameObject go = Kept("CameraMgr");
        go.SetActive(false);
        CameraMgr cm = go.AddComponent<CameraMgr>();

        cm.m_main_camera = Node(go, "Main Camera", typeof(Camera), typeof(UICamera), typeof(PanWithMouse),
                                typeof(CameraFollow), typeof(AudioListener), typeof(Animation));
        // The MainCamera tag is what Camera.main looks up.
        cm.m_main_camera.tag = "MainCamera";
        cm.m_gui_camera = Node(go, "GUI Camera", typeof(Camera), typeof(UICamera));
        cm.m_gui_camera.camera.orthographic = true;
        cm.m_master_audio = Node(go, "MasterAudio");
        cm.m_playlist_ctrl = Node(go, "PlaylistController");
        cm.m_preset_hero_map.position = new Vector3(0f, 1.5f, -4f);
        cm.m_preset_albumn_map.position = new Vector3(0f, 1.5f, -4f);
        // The field preset sits 12 up and 10 back, pitched 45 degrees down.
        cm.m_preset_field_map.position = new Vector3(0f, 12f, -10f);
        cm.m_preset_field_map.eulerAngles = new Vector3(45f, 0f, 0f);
        cm.m_preset_story_map.position = new Vector3(0f, 2.5f, -5f);
        go.SetActive(true);
    }

    static void BuildMaps()
    {
        GameObject go = Kept("MapMgr");
        go.SetActive(false);
        MapMgr mm = go.AddComponent<MapMgr>();
        mm.m_hero_map = Kept("map_hero");
        Node(mm.m_hero_map, "Modules");
        Node(mm.m_hero_map, "spawnpt_1").transform.position = new Vector3(0f, 0f, 0f);
        mm.m_albumn_map = Kept("map_albumn");
        mm.m_intro_map = Kept("map_intro");
        go.SetActive(true);
        // Called after activation, once MapMgr's Awake has run with the maps assigned.
        mm.HideAllMap();
    }

    static void BuildEmpty()
    {
        BuildCameras();
        new GameObject("TestMap").AddComponent<TestMap>();
    }
}
