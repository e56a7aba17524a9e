using UnityEngine;

/// <summary>
/// Call priest: a priest ally joins the battle next to the player.
/// </summary>
public class ConsumeItemUseHandleCallpriest : ConsumeItemUseHandleBase
{
    public static string GetItemDesc()
    {
        return SingleTon<LocaleMgr>.inst.Get("ITEM_DESC_" + ITEM_ID.Consume_Callpriest);
    }

    protected override void Use(FieldCharacterSystem fcs_player, int n_item_lv)
    {
        int n_lv = GetAllyLevel(fcs_player, n_item_lv);
        CallAlly(fcs_player, n_lv, DbMgr.inst.GetPriestPrefabName(n_lv), "cha_priest");
    }
}
