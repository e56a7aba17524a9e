/*
 * Right-side buttons that slide in from x = 300 to their saved rest position on enable, and then
 * either step the game state or switch the GuiMgr panel.
 */
using UnityEngine;

public class CommonRightMiddlePanel : PanelBase {
    public GameObject m_grp_buttons;
    Vector3 m_v3_grp_buttons_org_local_pos = Vector3.zero;

    private void Awake()
    {
        m_v3_grp_buttons_org_local_pos = m_grp_buttons.transform.localPosition;
    }

    void OnEnable() {
        m_grp_buttons.transform.localPosition = m_v3_grp_buttons_org_local_pos;

        iTween.MoveFrom(m_grp_buttons, iTween.Hash(
            "delay", 0.2f, "time", 0.3f, "easeType", "spring",
            "islocal", true,
            "x",  300
        ));

        UpdateBtnLocale();
    }

    public void OnBtnIntro()
    {
        SingleTon<GameStateMgr>.inst.BackwardState();
    }

    public void OnBtnOutro()
    {
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.StoryEnd);
    }

    public void OnBtnAdventure()
    {
        // Switches to the battle panel first, then moves the game state forward to StageState with
        // false as the second argument.
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.StageBattle);
        SingleTon<GameStateMgr>.inst.ForwardState(GAME_STATE_TYPE.StageState, false);
    }

    /// <summary>
    /// Kept so that OnEnable has the same shape as the other panels, even though this panel has no
    /// labels to set.
    /// </summary>
    private void UpdateBtnLocale()
    {
        // NO OP
    }
}
