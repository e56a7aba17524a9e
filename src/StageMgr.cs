using UnityEngine;

/// <summary>
/// Boss facts of the stage in play (GlobalApp.m_n_cur_stage_number).
/// </summary>
public class StageMgr : SingleTon<StageMgr>
{
    private bool m_b_boss_inspected = false;

    /// <summary>
    /// A stage is a boss stage when it is the boss stage number of its StageDataRow.
    /// </summary>
    public bool isBoss
    {
        get {
            int n_stage_num = (int)GlobalApp.inst.m_n_cur_stage_number;
            return DbMgr.inst.GetStageDataRow(n_stage_num).n_boss_stage_num == n_stage_num;
        }
    }

    /// <summary>
    /// Set once the boss close-up has played; the stage state clears it when a stage begins.
    /// </summary>
    public bool isBossInspected
    {
        get { return m_b_boss_inspected; }
        set { m_b_boss_inspected = value; }
    }
}
