using UnityEngine;

/// <summary>
/// Lime heart: heals the player fully.
/// </summary>
public class ConsumeItemUseHandleLimeheart : ConsumeItemUseHandleBase
{
    public static string GetItemDesc()
    {
        return SingleTon<LocaleMgr>.inst.Get("ITEM_DESC_" + ITEM_ID.Consume_Limeheart);
    }

    protected override void Use(FieldCharacterSystem fcs_player, int n_item_lv)
    {
        HealPlayer(fcs_player, 100, n_item_lv);
    }
}
