using UnityEngine;
using System.Collections;

/// <summary>
/// Field loot: a dropped item lies in a chest for m_f_pickup_delay seconds, then is picked up.
/// Wealth and consume items add to their counters, equip and quest items become owned objects,
/// and the Prompt_* items of the dealer, gambler and smith open their screens.
/// </summary>
public class ItemMgr : SingleTon<ItemMgr>
{
    public float m_f_pickup_delay = 1f;

    public void DropItem(string prf_name, ITEM_ID item_id, int n_cnt, Vector3 v_pos)
    {
        // Chests of one death spread around the spot where it fell.
        Vector3 v_drop = DbMgr.inst.GetNearNavMeshPos(v_pos, 1f);
        GameObject go_chest = GameObjectPoolMgr.inst.Spawn(prf_name, v_drop, Quaternion.identity, null);
        StartCoroutine(CoPickUp(go_chest, item_id, n_cnt));
    }

    IEnumerator CoPickUp(GameObject go_chest, ITEM_ID item_id, int n_cnt)
    {
        yield return new WaitForSeconds(m_f_pickup_delay);

        GameObjectPoolMgr.inst.Despawn(go_chest);
        PickUp(item_id, n_cnt);
    }

    void PickUp(ITEM_ID item_id, int n_cnt)
    {
        if (item_id == ITEM_ID.Prompt_Cart || item_id == ITEM_ID.Prompt_Gamble || item_id == ITEM_ID.Prompt_Inventory)
        {
            OpenPromptPanel(item_id);
            return;
        }

        ITEM_TYPE item_type = DbMgr.inst.GetItemType(item_id);
        if (item_type == ITEM_TYPE.Equip || item_type == ITEM_TYPE.Quest)
        {
            for (int i = 0; i < n_cnt; ++i)
                GlobalApp.inst.AddOwnObjectItem(item_id);
            return;
        }

        GuiMgr.inst.UpdateItemCnt(item_id, GlobalApp.inst.AddOwnClassItemValue(item_id, n_cnt));
    }

    /// <summary>
    /// Only while the battle goes on: the field stops under the screen, and leaving the store or
    /// item screen (GuiMgr.OnBtnBack) starts it again.
    /// </summary>
    void OpenPromptPanel(ITEM_ID item_id)
    {
        if (GameStateMgr.inst.CurState != GAME_STATE_TYPE.StageState)
            return;

        var ss = (StageState)GameStateMgr.inst.GetCurStateBase();
        if (ss.m_battle_result != StageState.BATTLE_RESULT.DOING)
            return;

        FieldCharacterMgr.inst.StopAllFSM();
        if (item_id == ITEM_ID.Prompt_Inventory)
        {
            GuiMgr.inst.SetItemPanelFirstTab(ITEM_PANEL_TAB.equip);
            GuiMgr.inst.PushPanel(GuiMgr.GAME_PANEL_TYPE.Item);
        }
        else
        {
            GuiMgr.inst.SetStorePanelFirstTab(item_id == ITEM_ID.Prompt_Cart ? STORE_PANEL_TAB.gold : STORE_PANEL_TAB.diamond);
            GuiMgr.inst.PushPanel(GuiMgr.GAME_PANEL_TYPE.Store);
        }
    }
}
