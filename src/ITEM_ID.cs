/// <summary>
/// The values are list indexes into the saved class items and must stay contiguous from 0.
/// Wealth and Consume ids must stay at 11 or below (LocalSaveData.Init), and slots 4 to 11 are
/// the consumables the item panel lists.
/// </summary>
public enum ITEM_ID
{
    NONE = 0,

    Wealth_Gold,
    Wealth_Bluestar,
    Wealth_Diamond,

    Consume_Heart,
    Consume_Bomb,
    Consume_Lightning,
    Consume_Callknight,
    Consume_Callmagician,
    Consume_Callpriest,
    Consume_Limeheart,
    // Keeps slot 11 in the class items; nothing grants it.
    Consume_Reserved,

    Prompt_Cart,
    Prompt_Gamble,
    Prompt_Inventory,

    Equip_Sword,
    Equip_Armor,
    Equip_Band,
    Equip_Bluehand,
    Equip_Bluehat,
    Equip_Book,
    Equip_Compass,
    Equip_Crown,
    Equip_Diamondring,
    Equip_Guitar,
    Equip_Gun,
    Equip_Hammer,
    Equip_Helmet,
    Equip_Pda,
    Equip_Ring,
    Equip_Hourglass,
    Equip_Shell,
    Equip_Shoes,
    Equip_Silverglove,
    Equip_Soccerball,
    Equip_Treasuremap,
    Equip_Shield,

    Quest_Watch,
    Quest_Acorn,
    Quest_Americano,
    Quest_Applegreen,
    Quest_Applered,
    Quest_Beer,
    Quest_Bottledark,
    Quest_Bottle,
    Quest_Chickenleg,
    Quest_Coin,
    Quest_Flower,
    Quest_Flyingghost,
    Quest_Ghost,
    Quest_Goldkey,
    Quest_Goldbars,
    Quest_Hamburger,
    Quest_Hurricane,
    Quest_Letter,
    Quest_Locker,
    Quest_Pill,
    Quest_Rollcake,
    Quest_Spider,
    Quest_Tooth,
    Quest_Skull
}
