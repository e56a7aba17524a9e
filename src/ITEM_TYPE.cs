/// <summary>
/// Item kinds; on pickup Equip and Quest become owned objects, the others add to counts.
/// </summary>
public enum ITEM_TYPE
{
    NONE,
    Consume,
    Equip,
    Quest
}
