/*
 * Handles the pause panel's buttons. Resuming restarts all field character state machines and
 * returns to the battle panel. Quitting the game asks for confirmation before closing the
 * application. Quitting the stage asks first and then settles the battle result. Button captions
 * are relocalized on each enable.
 */
using UnityEngine;

public class PauseGamePanel : PanelBase
{
    //============================================
    void OnEnable()
    {
        UpdateBtnLocale();
        UpdateBtns();
    }

    //============================================
    public void OnBtnResumeGame()
    {
        // The state machines are restarted before the battle panel is shown again.
        SingleTon<FieldCharacterMgr>.inst.StartAllFSM();
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.StageBattle);
    }

    //============================================
    public void OnBtnQuitGame()
    {
        SingleTon<PopupDlgMgr>.inst.ShowYesNoDlg( SingleTon<LocaleMgr>.inst.Get("DoYouWantToQuitGame?"), delegate()
        {
            Application.Quit();
        });
    }

    //============================================
    public void OnBtnQuitStage()
    {
        // Acts only in StageState and only while the battle result is still DOING; otherwise the
        // press does nothing.
        if (SingleTon<GameStateMgr>.inst.CurState != GAME_STATE_TYPE.StageState) { return; }

        StageState ss = (StageState)SingleTon<GameStateMgr>.inst.GetCurStateBase();

        if (ss.m_battle_result == StageState.BATTLE_RESULT.DOING)
        {
            SingleTon<PopupDlgMgr>.inst.ShowYesNoDlg(SingleTon<LocaleMgr>.inst.Get("DoYouWantToQuitStage?"), delegate()
            {
                // On confirmation, the stage counts as won when no enemy is alive and as lost
                // otherwise, and all panels are then hidden.
                if (SingleTon<FieldCharacterMgr>.inst.GetAliveEnemyCnt() == 0)
                {
                    // Win
                    ss.OnBattleStageResult(true);
                }
                else
                {
                    // Lose
                    ss.OnBattleStageResult(false);
                }

                SingleTon<GuiMgr>.inst.HideAllPanels();
            });
        }
    }

    //============================================
    private void UpdateBtnLocale()
    {
        string[] ary_name = new string[3] { "btn_quitgame", "btn_resumegame", "btn_quitstage" };

        Utility.UpdateBtnLocale(transform, ary_name);
    }

    //============================================
    private void UpdateBtns()
    {
    }
}
