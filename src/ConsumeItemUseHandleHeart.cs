using UnityEngine;

/// <summary>
/// Heart: heals 30% of the player's max hp, one more percent per item level.
/// </summary>
public class ConsumeItemUseHandleHeart : ConsumeItemUseHandleBase
{
    public static string GetItemDesc()
    {
        return SingleTon<LocaleMgr>.inst.Get("ITEM_DESC_" + ITEM_ID.Consume_Heart);
    }

    protected override void Use(FieldCharacterSystem fcs_player, int n_item_lv)
    {
        HealPlayer(fcs_player, 30, n_item_lv);
    }
}
