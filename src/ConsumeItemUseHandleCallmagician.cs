using UnityEngine;

/// <summary>
/// Call magician: a magician ally joins the battle next to the player.
/// </summary>
public class ConsumeItemUseHandleCallmagician : ConsumeItemUseHandleBase
{
    public static string GetItemDesc()
    {
        return SingleTon<LocaleMgr>.inst.Get("ITEM_DESC_" + ITEM_ID.Consume_Callmagician);
    }

    protected override void Use(FieldCharacterSystem fcs_player, int n_item_lv)
    {
        int n_lv = GetAllyLevel(fcs_player, n_item_lv);
        CallAlly(fcs_player, n_lv, DbMgr.inst.GetMagicianPrefabName(n_lv), "cha_magician");
    }
}
