/*
 * Plays the item and craft screens and calls GlobalApp's owned-item methods directly. It checks
 * that equipping, upgrades, selling, craft slots and saving move items between the inventory, the
 * equipment slots and the craft slots as expected. Items go straight into the save through
 * AddOwnObjectItem, which returns the uid that the later calls use.
 */
using Xunit;

public class ItemCraftTests : GameTest
{
	[Fact]
	public void ItemScreenEquipsUpgradesRaritiesUpAndSells()
	{
		BootToLobby();
		GlobalApp app = Find<GlobalApp>();
		string sword = app.AddOwnObjectItem(ITEM_ID.Equip_Sword, 9);
		string watch = app.AddOwnObjectItem(ITEM_ID.Quest_Watch);
		app.AddOwnClassItemValue(ITEM_ID.Consume_Heart, 2);
		app.AddOwnClassItemValue(ITEM_ID.Wealth_Gold, 2000);
		Run("tap btn_item");
		Run("tap sitem_consume_item_4/btn_wear_on");
		Assert.Equal(new[] { ITEM_ID.Consume_Heart }, app.m_lsd.l_consume_item_slots.ToArray());

		// level 9 -> 10 is a rarity up for 12 bluestars, 10 -> 11 a level up for 1,524 gold
		Run("tap tbtn_equip_item");
		Run("tap sitem_equip_item_0");
		Assert.Contains("btn_upgrade | 12 <btn_upgrade> | ", Run("show"));
		app.AddOwnClassItemValue(ITEM_ID.Wealth_Bluestar, 12);
		Run("tap btn_upgrade");
		Assert.Equal(10, app.GetOwnObjectItemLevel(sword));
		Run("tap btn_upgrade");
		Assert.Equal(11, app.GetOwnObjectItemLevel(sword));
		// 2000 gold less the 1524 spent on the level up leaves 476.
		Assert.Equal(476, app.GetOwnClassItemValue(ITEM_ID.Wealth_Gold));

		Run("tap sitem_equip_item_0/btn_wear_on");
		Assert.Equal(sword, app.m_lsd.l_equip_item_slots[0].uid);
		// Tapping the worn sword takes it off, and it is back in the inventory.
		Run("tap btn_equip_item_Equip_Sword");
		Assert.NotNull(app.GetOwnObjectItem(sword));

		// The price is read before the sale, while the watch still exists. The 12 bluestars added
		// earlier went to the rarity up, so the balance after selling is the price alone.
		int price = Find<DbMgr>().GetItemSellBluestarPrice(watch);
		Run("tap tbtn_quest_item");
		Run("tap sitem_quest_item_0");
		Run("tap btn_sell");
		Assert.Null(app.GetOwnObjectItem(watch));
		Assert.Equal(price, app.GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar));
		NoErrors();
	}

	[Fact]
	public void CraftTakesThreeIngredientsAndResetGivesThemBack()
	{
		BootToLobby();
		GlobalApp app = Find<GlobalApp>();
		app.AddOwnObjectItem(ITEM_ID.Equip_Sword);
		app.AddOwnObjectItem(ITEM_ID.Equip_Book);
		app.AddOwnObjectItem(ITEM_ID.Equip_Soccerball);
		Run("tap btn_craft");
		// The first tap opens the craft panel; with the slots empty, the second tap only prompts
		// for three items.
		Run("tap btn_craft");
		Assert.Contains("Put three items in the craft slots.", Run("show"));
		Run("tap btn_dlg_ok");

		Run("tap btn_ingredient_1");
		// Each pick takes the first inventory entry, which is the next item once the previous pick
		// has left the list.
		Run("tap sitem_craft_object_item_0");
		Run("tap btn_ingredient_2");
		Run("tap sitem_craft_object_item_0");
		Assert.Equal(2, app.m_lsd.l_craft_item_slots.Count);
		Run("tap btn_reset");
		Assert.Empty(app.m_lsd.l_craft_item_slots);
		// Reset gives back the two placed items, so all three are owned again.
		Assert.Equal(3, app.m_lsd.l_own_object_items.Count);

		for (int i = 1; i <= 3; i++)
		{
			Run("tap btn_ingredient_" + i);
			Run("tap sitem_craft_object_item_0");
		}
		// Crafting costs one bluestar, which the later assertion sees spent.
		app.AddOwnClassItemValue(ITEM_ID.Wealth_Bluestar, 1);
		Run("tap btn_craft");
		Run("wait 4");
		Assert.Contains("notice_get_item: Hammer Lv.", Run("show"));
		// Sword, book and soccer ball make a hammer, and the three ingredients are used up.
		Assert.Equal(ITEM_ID.Equip_Hammer, Assert.Single(app.m_lsd.l_own_object_items).item_id);
		Assert.Empty(app.m_lsd.l_craft_item_slots);
		Assert.Equal(0, app.GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar));
		Run("wait 2");
		Assert.True(app.inputEnabled);
		NoErrors();
	}

	[Fact]
	public void OwnItemRulesForClassItemsObjectItemsAndCraftSlots()
	{
		Boot();
		GlobalApp app = Find<GlobalApp>();
		app.AddOwnClassItemValue(ITEM_ID.Consume_Heart, 7);
		// Adding a negative amount subtracts and returns the new count: 7 - 3 = 4.
		Assert.Equal(4, app.AddOwnClassItemValue(ITEM_ID.Consume_Heart, -3));

		string sword = app.AddOwnObjectItem(ITEM_ID.Equip_Sword);
		string crown = app.AddOwnObjectItem(ITEM_ID.Equip_Crown);
		string gun = app.AddOwnObjectItem(ITEM_ID.Equip_Gun, 7);
		Assert.Equal(1, app.GetOwnObjectItemLevel(sword));
		// Without a level argument the crown starts at 20, while the sword starts at 1.
		Assert.Equal(20, app.GetOwnObjectItemLevel(crown));
		Assert.Equal(7, app.GetOwnObjectItemLevel(gun));

		Assert.NotNull(app.TakeOnEquipItem(sword));
		Assert.Null(app.GetOwnObjectItem(sword));
		Assert.Equal(2, app.GetOwnEquipItemCnt());
		Assert.Null(app.TakeOffEquipItem("unknown"));
		Assert.NotNull(app.TakeOffEquipItem(sword));

		// a slot past the end appends; a filled slot swaps its item back to the inventory
		app.PutCraftSlot(2, sword);
		Assert.Equal(sword, app.m_lsd.l_craft_item_slots[0].uid);
		app.PutCraftSlot(0, crown);
		Assert.Equal(crown, Assert.Single(app.m_lsd.l_craft_item_slots).uid);
		Assert.NotNull(app.GetOwnObjectItem(sword));
		Assert.Null(app.PutCraftSlot(1, "unknown"));
		app.ResetCraftSlot();
		Assert.Equal(3, app.m_lsd.l_own_object_items.Count);
		app.PutCraftSlot(0, gun);
		app.ClearCraftSlot();
		// Clearing the craft slot uses up what is in it instead of returning it, unlike
		// ResetCraftSlot.
		Assert.Null(app.GetOwnObjectItem(gun));
		Assert.NotNull(app.DelOwnObjectItem(sword));

		// A reboot reads the save back: the four hearts and only the crown remain, the sword
		// deleted and the gun used up.
		Boot();
		app = Find<GlobalApp>();
		Assert.Equal(4, app.GetOwnClassItemValue(ITEM_ID.Consume_Heart));
		Assert.Equal(crown, Assert.Single(app.m_lsd.l_own_object_items).uid);
		NoErrors();
	}
}
