using UnityEngine;

/// <summary>
/// Call knight: a knight ally joins the battle next to the player.
/// </summary>
public class ConsumeItemUseHandleCallknight : ConsumeItemUseHandleBase
{
    public static string GetItemDesc()
    {
        return SingleTon<LocaleMgr>.inst.Get("ITEM_DESC_" + ITEM_ID.Consume_Callknight);
    }

    protected override void Use(FieldCharacterSystem fcs_player, int n_item_lv)
    {
        int n_lv = GetAllyLevel(fcs_player, n_item_lv);
        CallAlly(fcs_player, n_lv, DbMgr.inst.GetKnightPrefabName(n_lv), "cha_knight");
    }
}
