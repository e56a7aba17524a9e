/*
 * Shows one chapter entry in the stage list and starts its first stage when pressed. OnBtnGo
 * blocks input and hands GoStage to the loading screen as a callback. GoStage sets the current
 * stage number, moves to the stage state and then turns input back on.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StageListScrollItem : MonoBehaviour
{
    public int m_n_start_stage_num = 0;

    public UISprite m_spr_tag;
    public UILabel m_lbl_stage_num;
    public UILabel m_lbl_stage_title;
    public UILabel m_lbl_stage_desc;
    public UISprite m_spr_stage_icon;

    public void Open(int n_num, int n_start_stage_num, bool b_new, string str_name, string str_desc, string str_stage_img_name)
    {
        m_n_start_stage_num = n_start_stage_num;
        // The label uses the chapter number, while the stored start stage number is what GoStage
        // actually loads.
        m_lbl_stage_num.text = "Chapter " + n_num.ToString();
        m_lbl_stage_title.text = str_name;
        m_lbl_stage_desc.text = str_desc;

        UpdateStageIcon(str_stage_img_name);
        UpdateTag(b_new);
    }

    public void GoStage()
    {
        SingleTon<GlobalApp>.inst.m_n_cur_stage_number = (ObscuredInt)m_n_start_stage_num;
        SingleTon<GameStateMgr>.inst.ForwardState(GAME_STATE_TYPE.StageState, false);
        SingleTon<GlobalApp>.inst.inputEnabled = true;
    }

    public void OnBtnGo()
    {
        // Input stays off until the loading screen runs GoStage, which blocks repeated presses
        // meanwhile.
        SingleTon<GlobalApp>.inst.inputEnabled = false;
        SingleTon<GuiMgr>.inst.ShowModalLoadingScreen(GoStage);
    }

    void UpdateStageIcon(string str_stage_img_name)
    {
        m_spr_stage_icon.spriteName = str_stage_img_name;
    }

    void UpdateTag(bool b_new)
    {
        if (b_new)
        {
            m_spr_tag.gameObject.SetActive(true);
        }
        else
        {
            m_spr_tag.gameObject.SetActive(false);
        }
    }
}
