/*
 * Gives the shared lobby top bar two button handlers that switch the GUI to the settings panel or
 * the lobby home panel.
 */
using UnityEngine;

public class LobbyCommonTopPanel : PanelBase
{
    public void OnBtnSettings()
    {
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.Setting);
    }

    public void OnBtnHome()
    {
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.LobbyHome);
    }
}
