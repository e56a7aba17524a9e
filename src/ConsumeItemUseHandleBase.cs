using UnityEngine;

/// <summary>
/// Uses a consume item in battle when its bottom-bar button (BtnConsumeItem on the same object) is
/// pressed: the subclass's Use acts on the field, one item is taken from the count, and the button
/// cools down for m_f_cool_time seconds.
/// </summary>
public class ConsumeItemUseHandleBase : MonoBehaviour
{
    public float m_f_cool_time = 3f;

    public void OnBtnConsumeItemDown()
    {
        // Items act only on a running battle with a live player.
        if (GameStateMgr.inst.CurState != GAME_STATE_TYPE.StageState)
            return;

        var ss = (StageState)GameStateMgr.inst.GetCurStateBase();
        GameObject go_player = FieldCharacterMgr.inst.m_player;
        if (ss.m_battle_result != StageState.BATTLE_RESULT.DOING || go_player.IsCharacterAlive() == false)
            return;

        var bci = gameObject.GetComponent<BtnConsumeItem>();
        ITEM_ID item_id = bci.m_item_id;
        if (GlobalApp.inst.GetOwnClassItemValue(item_id) <= 0)
            return;

        int n_item_lv = GlobalApp.inst.GetOwnClassItemLevel(item_id);
        Use(go_player.GetComponent<FieldCharacterSystem>(), n_item_lv);

        // The button shows the new count, and goes off the bar when none is left.
        int n_cnt = GlobalApp.inst.AddOwnClassItemValue(item_id, -1);
        bci.updateItemValueWithDirect(n_cnt);
        CooldownBtn cb = NGUITools.FindInParents<CooldownBtn>(bci.m_lbl_item_cnt.transform);
        if (n_cnt > 0 && cb != null)
            cb.StartCoolDown(m_f_cool_time);
    }

    protected virtual void Use(FieldCharacterSystem fcs_player, int n_item_lv)
    {
    }

    /// <summary>
    /// Heals n_percent (plus one per item level) of the player's max hp.
    /// </summary>
    protected void HealPlayer(FieldCharacterSystem fcs_player, int n_percent, int n_item_lv)
    {
        int n_ratio = System.Math.Min(100, n_percent + n_item_lv);
        fcs_player.Heal(fcs_player.GetHpMaxSum() * n_ratio / 100);
    }

    /// <summary>
    /// The level of a called ally: the player's level plus the item's level.
    /// </summary>
    protected int GetAllyLevel(FieldCharacterSystem fcs_player, int n_item_lv)
    {
        return System.Math.Max(1, fcs_player.m_n_lv + n_item_lv);
    }

    /// <summary>
    /// Calls an ally near the player. Its character row is the one using prf_name, else the first
    /// whose prefab starts with kind_prf_name (the kind's first prefab, e.g. "cha_knight").
    /// </summary>
    protected void CallAlly(FieldCharacterSystem fcs_player, int n_lv, string prf_name, string kind_prf_name)
    {
        var rows = DbMgr.inst.GetComponent<CharacterDataTable>().items;
        var row = rows.Find(item => item.prf_name == prf_name);
        if (row == null)
            row = rows.Find(item => item.prf_name.StartsWith(kind_prf_name));
        if (row == null)
        {
            Debug.LogError("ConsumeItemUseHandleBase::CallAlly, no character for " + prf_name);
            return;
        }

        Vector3 v_pos = DbMgr.inst.GetNearNavMeshPos(fcs_player.transform.localPosition, 2f);
        FieldCharacterMgr.inst.CreateCharacterWithSide(row.n_id, n_lv, v_pos, fcs_player.transform.localRotation, CHAR_SIDE.Ally, prf_name);
    }
}
