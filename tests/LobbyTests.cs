/*
 * Drives the lobby home, the album and hero panels, and GuiMgr's panel stack, through typed
 * commands and direct calls. The level-up and rarity-up checks trace resource balances before and
 * after each step. A restart on the same save checks that the first-play reward is paid only once.
 */
using Xunit;

public class LobbyTests : GameTest
{
	[Fact]
	public void HomeShowsStatsAndEquipsLevelsUpForGoldAndGivesTheFirstPlayRewardOnce()
	{
		BootToLobby();
		GlobalApp app = Find<GlobalApp>();
		// A fresh lobby holds exactly the first-play diamond reward.
		Assert.Equal(Find<DbMgr>().GetFirstPlayRewardDiamond(ITEM_ID.Wealth_Diamond), app.GetOwnClassItemValue(ITEM_ID.Wealth_Diamond));
		Assert.Contains("welcome gift", Run("show"));

		app.TakeOnEquipItem(app.AddOwnObjectItem(ITEM_ID.Equip_Sword));
		app.AddOwnClassItemValue(ITEM_ID.Wealth_Gold, 500);
		Run("tap pnl_lobby_common_left_top/btn_home");
		string home = Run("show");
		// The home row shows level 1 and ends with a level-up cost of 396; 500 gold less 396
		// leaves the 104 checked after the tap.
		Assert.Contains("Level Up <btn_levelup> | 1 | 86 + [C8FF2F]10[-] | 16 | 866 | 2 | 2 | 396", home);
		Assert.Contains("Sword", home);

		Run("tap btn_levelup");
		Run("wait 4");
		home = Run("show");
		Assert.Equal(2, app.userLevel);
		Assert.Contains("gold | 104", home);
		Assert.Contains("Level up!", home);

		// 594 gold for the next level: the shortfall prompt opens the store on the diamond tab
		Run("tap btn_levelup");
		Assert.Contains("dialog dlg_popup: Not enough gold", Run("show"));
		Run("tap btn_dlg_store");
		Assert.Contains("panel pnl_store: [x] tbtn_diamond", Run("show"));

		RestartToLobby();
		Assert.DoesNotContain("welcome gift", Run("show"));
		// The 55 diamonds are the first-play reward, unchanged by the second start.
		Assert.Equal(55, Find<GlobalApp>().GetOwnClassItemValue(ITEM_ID.Wealth_Diamond));
		NoErrors();
	}

	[Fact]
	public void EveryTenthLevelIsARarityUpForBluestars()
	{
		BootToLobby();
		GlobalApp app = Find<GlobalApp>();
		app.userLevel = 9;
		Run("tap pnl_lobby_common_left_top/btn_home");
		// At level 9 the next step is a rarity up, bought with bluestars instead of gold.
		Assert.Contains("Rarity Up <btn_rarityup> | 9 | ", Run("show"));
		Run("tap btn_rarityup");
		Assert.Contains("Not enough bluestars", Run("show"));
		Run("tap btn_dlg_no");

		app.AddOwnClassItemValue(ITEM_ID.Wealth_Bluestar, 20);
		Run("tap btn_rarityup");
		Run("wait 4");
		Assert.Equal(10, app.userLevel);
		Assert.Equal(2, app.userRarity);
		// 20 bluestars less the rarity-up cost leaves 2, so that cost is 18.
		Assert.Equal(2, app.GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar));
		Assert.Contains("notice_ribbon: Rarity up!", Run("show"));
		NoErrors();
	}

	[Fact]
	public void AlbumListsEveryCharacterAndHeroOpens()
	{
		BootToLobby();
		Run("tap pnl_common_left_middle OnBtnAlbumn");
		Run("wait 1");
		Assert.Contains("panel pnl_albumn: btn_home | Heroine", Run("show"));
		// The grid holds one row per character.
		Assert.Equal(Find<DbMgr>().GetCharacterCnt(), Find<AlbumnPanel>().m_grd_albumn.transform.childCount);
		Run("tap pnl_albumn/btn_home");
		Assert.Contains("panel pnl_lobby_home", Run("show"));
		// opened again, it lists each character once
		Run("tap pnl_common_left_middle OnBtnAlbumn");
		Run("wait 1");
		Assert.Equal(Find<DbMgr>().GetCharacterCnt(), Find<AlbumnPanel>().m_grd_albumn.transform.childCount);
		Run("tap pnl_albumn/btn_home");

		Run("tap btn_hero");
		Assert.Contains("panel pnl_hero", Run("show"));
		Run("tap btn_hero_home");
		string s = Run("show");
		Assert.Contains("panel pnl_lobby_home", s);
		Assert.DoesNotContain("pnl_hero", s);
		NoErrors();
	}

	[Fact]
	public void PanelStackGoesBackAndItemPanelShowsOnlyConsumablesOverAnotherPanel()
	{
		BootToLobby();
		GuiMgr gm = Find<GuiMgr>();
		Run("tap btn_adventure");
		// The stage list was opened directly from the lobby home, so it has no previous panel on
		// the stack.
		Assert.Equal(GuiMgr.GAME_PANEL_TYPE.None, gm.PeekPrevPanel());
		gm.SetItemPanelFirstTab(ITEM_PANEL_TAB.equip);
		gm.PushPanel(GuiMgr.GAME_PANEL_TYPE.Item);
		Assert.Equal(GuiMgr.GAME_PANEL_TYPE.StageList, gm.PeekPrevPanel());
		string s = Run("show");
		// Pushed over another panel, the item panel shows only the consumables tab, even though
		// equip was set as the first tab.
		Assert.Contains("panel pnl_item: [x] Consumables", s);
		Assert.DoesNotContain("Equipment", s);
		Assert.DoesNotContain("pnl_stage_list", s);
		Assert.False(Find<ItemPanel>().m_tbv_equip.activeSelf);

		gm.OnBtnBack();
		s = Run("show");
		Assert.Contains("panel pnl_stage_list", s);
		// shown again, its rows are laid out from the first cell
		Assert.Equal(UnityEngine.Vector3.zero, Find<StageListScrollItem>().transform.localPosition);
		Assert.DoesNotContain("pnl_item", s);
		gm.OnBtnBack();
		Assert.Contains("panel pnl_lobby_home", Run("show"));

		// Opened from the lobby with no panel beneath it, the same first-tab setting selects
		// Equipment.
		gm.SetItemPanelFirstTab(ITEM_PANEL_TAB.equip);
		Run("tap btn_item");
		Assert.Contains("Consumables <tbtn_consume_item> | [x] Equipment <tbtn_equip_item> | Quest Items <tbtn_quest_item>", Run("show"));
		NoErrors();
	}
}
