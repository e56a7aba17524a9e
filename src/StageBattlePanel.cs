/*
 * Drives the in-battle overlay. On enable it copies the stage number, reward gold and auto-battle
 * choice from GlobalApp into the GUI and the auto toggle, then leaves the pause button shown and
 * the result button hidden. While the panel is enabled, each left-button press or touch makes the
 * player's FieldCharacterSystem attack, but only if its FSMOwner is running. Turning auto off
 * stores the choice and cancels the player's inspect-chase. Pause stops every field FSM before
 * switching to the pause panel.
 */
using UnityEngine;
using System.Collections;
using NodeCanvas.StateMachines;
using System.Collections.Generic;


public class StageBattlePanel : PanelBase
{
    public UIToggle m_tbtn_auto;

    void OnEnable()
    {
        //GuiMgr에 From global에서 Load 된 것이니 로딩은 원복 하지 말기..                
        SingleTon<GuiMgr>.inst.SetStageNum(SingleTon<GlobalApp>.inst.m_n_cur_stage_number);
        SingleTon<GuiMgr>.inst.SetRewardGold(SingleTon<GlobalApp>.inst.m_n_cur_reward_gold);

        m_tbtn_auto.value = SingleTon<GlobalApp>.inst.m_b_auto_battle;   //이전에 자동 선택했는지 여부 설정하기..         

        UpdateKillAllEnemiesBtn();
    }

    /// <summary>
    /// Waits one second of game time, which is scaled by Time.timeScale, before restoring normal
    /// speed 1.0.
    /// </summary>
    IEnumerator CoRestoreTime()
    {
        yield return new WaitForSeconds(1.0f);
        Time.timeScale = 1.0f;
    }

    public void OnBtnGoResult()
    {
        SingleTon<FieldCharacterMgr>.inst.KillAllEnemies();
    }

    public void OnBtnPauseGame()
    {
        SingleTon<FieldCharacterMgr>.inst.StopAllFSM();
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.PauseGame);
    }

    /// <summary>
    /// 자동전투 여부 가져오기.
    /// </summary>
    public void OnBtnAuto()
    {
        // OnEnable reads this GlobalApp flag back, so the choice survives the panel being
        // reopened.
        SingleTon<GlobalApp>.inst.m_b_auto_battle = UIToggle.current.value;
        if (SingleTon<GlobalApp>.inst.m_b_auto_battle == false)
        {
            GameObject player = SingleTon<FieldCharacterMgr>.inst.m_player;
            if (player == null) { return; }

            FieldCharacterSystem pfcs = player.GetComponent<FieldCharacterSystem>();
            if (pfcs == null) { return; }

            // Only turning auto off cancels the chase; turning it on leaves the player's current
            // target alone.
            pfcs.CancelInspectChaseTarget();
        }

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (SingleTon<FieldCharacterMgr>.inst.m_player != null)
            {                
                FieldCharacterSystem pfcs = SingleTon<FieldCharacterMgr>.inst.m_player.GetComponent<FieldCharacterSystem>();
                if (pfcs != null)
                {
                    // Touches attack only while the player's state machine is running, so presses
                    // between battles or while stopped do nothing.
                    FSMOwner fo = pfcs.gameObject.SafeAddComponent<FSMOwner>();
                    if (fo != null && fo.isRunning)
                    {
                        pfcs.AttackByUserTouch();
                    }
                }
            }
        }
    }

    void UpdateKillAllEnemiesBtn()
    {
        Transform btn_go_result = this.transform.FindChild("btn_go_result");

        Transform btn_go_pause_game = this.transform.FindChild("btn_go_pause_game");

        // Both buttons are first shown, then the result button is hidden again, so the net effect
        // is pause visible and result hidden.
        btn_go_result.gameObject.SetActive(true);       
        btn_go_pause_game.gameObject.SetActive(true);

        //어차피 grp_play_page panel들도 disable하니 일단 빼기.
        btn_go_result.gameObject.SetActive(false);
    }

    public void UpdatePauseGameBtn(bool b)
    {
        // FindChild searches direct children only, so the button must stay named btn_go_pause_game
        // directly under this panel.
        Transform btn_go_pause_game = this.transform.FindChild("btn_go_pause_game");
        btn_go_pause_game.gameObject.SetActive(b);
    }
}
