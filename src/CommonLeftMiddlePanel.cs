/*
 * Left-side navigation buttons. On enable they slide in from x = -300 to their saved rest
 * position, the album button is hidden, and the labels are localized. Each handler switches the
 * GuiMgr panel, and some also switch the map and the camera.
 */
using UnityEngine;

public class CommonLeftMiddlePanel : PanelBase {
    public GameObject m_grp_buttons;
    Vector3 m_v3_grp_buttons_org_local_pos = Vector3.zero;

    private void Awake()
    {
        // Rest position captured once. OnEnable restores it before MoveFrom so that the tween ends
        // there.
        m_v3_grp_buttons_org_local_pos = m_grp_buttons.transform.localPosition;
    }

    void OnEnable() {
        m_grp_buttons.transform.localPosition = m_v3_grp_buttons_org_local_pos;

        iTween.MoveFrom(m_grp_buttons, iTween.Hash(
            "delay", 0.2f, "time", 0.3f, "easeType", "spring",
            "islocal", true,
            "x",  -300
        ));

        UpdateAlbumnButton();
        UpdateBtnLocale();
    }

    public void OnBtnItem()
    {
        SingleTon<MapMgr>.inst.ShowMap(MapMgr.MAP_TYPE.HeroMap);
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.Item);
    }

    public void OnBtnStore()
    {
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.Store);
    }

    /// <summary>
    /// Switches the map, the panel and the camera together. AlbumnPanel.OnBtnHome reverses these
    /// back to HeroMap.
    /// </summary>
    public void OnBtnAlbumn()
    {
        SingleTon<MapMgr>.inst.ShowMap(MapMgr.MAP_TYPE.AlbumnMap);
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.Albumn);
        SingleTon<CameraMgr>.inst.SetMainCamera(MapMgr.MAP_TYPE.AlbumnMap);
    }

    public void OnBtnAdventure()
    {
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.StageList);
    }

    public void OnBtnCraft()
    {
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.Craft);
    }

    public void OnBtnExit()
    {
        SingleTon<GameStateMgr>.inst.BackwardState();
    }

    private void UpdateAlbumnButton()
    {
        // The album button is hidden on every enable, so OnBtnAlbumn cannot be reached through
        // that button while it is hidden.
        Transform t = m_grp_buttons.transform.FindChild("btn_albumn");
        t.gameObject.SetActive(false);
    }

    private void UpdateBtnLocale()
    {
        // Names of children under m_grp_buttons whose labels Utility.UpdateBtnLocale sets.
        string[] btn_list = {  
                            "btn_adventure",
                            "btn_albumn",
                            "btn_craft",
                            "btn_item",
                            "btn_store",
                            "btn_returntointro"
                        };
        Utility.UpdateBtnLocale(m_grp_buttons.transform, btn_list);
    }
}
