using UnityEngine;

/// <summary>
/// Bomb: every enemy takes three times the player's attack (ten percent more per item level)
/// and is stunned for a moment.
/// </summary>
public class ConsumeItemUseHandleBomb : ConsumeItemUseHandleBase
{
    public static string GetItemDesc()
    {
        return SingleTon<LocaleMgr>.inst.Get("ITEM_DESC_" + ITEM_ID.Consume_Bomb);
    }

    protected override void Use(FieldCharacterSystem fcs_player, int n_item_lv)
    {
        FieldCharacterMgr.inst.DamageAllEnemies(fcs_player.GetApSum(300 + n_item_lv * 10));
    }
}
