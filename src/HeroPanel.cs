/*
 * Hero dialog that pops in from zero scale with a sound on enable. The home button returns to
 * HeroMap and the lobby, and the level-up button only plays the appear sound.
 */
using UnityEngine;

public class HeroPanel : PanelBase
{
    public GameObject m_grp_hero_dlg;

    void OnEnable()
    {
        StartBeginDirect();
    }

    void StartBeginDirect()
    {            
        // Scale is reset to one first, because ScaleFrom animates from zero up to the current
        // scale.
        m_grp_hero_dlg.transform.localScale = new Vector3(1, 1, 1);
        iTween.ScaleFrom(m_grp_hero_dlg, iTween.Hash(
            "delay", 0.3f, "time", 0.1f, "easeType", "spring",
            "scale", new Vector3(0, 0, 0)
        ));

        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_widget_appear", 0.3f);
    }

    public void OnBtnHome()
    {
        SingleTon<MapMgr>.inst.ShowMap(MapMgr.MAP_TYPE.HeroMap);
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.LobbyHome);
    }

    public void OnBtnLevelUp()
    {
        SingleTon<SoundMgr>.inst.PlaySound("snd_efx_widget_appear", 0.3f);
    }

    public void OnBtnGradeUp()
    {

    }
}
