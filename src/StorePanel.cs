using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Store screen: one tab per STORE_PANEL_TAB, each listing the ShopItemDataTable rows whose item
/// matches the tab (Wealth_Diamond on the diamond tab, and so on). Cash rows go through the
/// billing plugin and are credited only when paid; the others are paid from the currency in
/// their cost_id.
/// </summary>
public class StorePanel : PanelBase
{
	/// <summary>
	/// Names must match n_id in Data/ShopItemDataTable.xml.
	/// </summary>
	public enum STORE_ITEM_ID
	{
		GOLD_1,
		GOLD_2,
		GOLD_3,
		BLUESTAR_1,
		BLUESTAR_2,
		BLUESTAR_3,
		DIAMOND_1,
		DIAMOND_2,
		DIAMOND_3,
	}

	public UIGrid m_grd_items;

	public UILabel m_lbl_own_diamond;
	public UILabel m_lbl_own_bluestar;
	public UILabel m_lbl_own_gold;

	public UIButton m_btn_back;

	public STORE_PANEL_TAB m_focus_tab = STORE_PANEL_TAB.diamond;

	List<UIToggle> m_l_tbtns = new List<UIToggle>();
	bool m_b_setting_tbtns = false;

	void Awake()
	{
		// Tab toggles are children named "tbtn_" plus the tab name, for example tbtn_diamond. A
		// tab without a toggle can still be shown through SetFirstTab.
		m_l_tbtns.Clear();
		foreach (STORE_PANEL_TAB spt in Enum.GetValues(typeof(STORE_PANEL_TAB)))
		{
			Transform tf = transform.FindRecursively("tbtn_" + spt.ToString());
			if (tf == null)
				continue;
			UIToggle tbtn = tf.GetComponent<UIToggle>();
			EventDelegate.Set(tbtn.onChange, OnTabChange);
			m_l_tbtns.Add(tbtn);
		}

		if (m_btn_back != null)
			EventDelegate.Set(m_btn_back.onClick, OnBtnBack);
	}

	void OnEnable()
	{
		UpdateShopItemOwnItemValue();
		ShowTab(m_focus_tab);
		SingleTon<SoundMgr>.inst.PlaySound("snd_efx_widget_appear", 0.3f);
	}

	public void SetFirstTab(STORE_PANEL_TAB spt)
	{
		m_focus_tab = spt;
		if (gameObject.activeInHierarchy)
			ShowTab(spt);
	}

	public void UpdateShopItemOwnItemValue()
	{
		m_lbl_own_diamond.text = SingleTon<GlobalApp>.inst.GetOwnClassItemValue(ITEM_ID.Wealth_Diamond).ToString("#,##0");
		m_lbl_own_bluestar.text = SingleTon<GlobalApp>.inst.GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar).ToString("#,##0");
		m_lbl_own_gold.text = SingleTon<GlobalApp>.inst.GetOwnClassItemValue(ITEM_ID.Wealth_Gold).ToString("#,##0");
	}

	public void OnBtnBack()
	{
		SingleTon<GuiMgr>.inst.OnBtnBack();
	}

	public void OnTabChange()
	{
		// onChange also fires for the toggle switched off, and for the values set in ShowTab.
		if (m_b_setting_tbtns || UIToggle.current == null || !UIToggle.current.value)
			return;

		ShowTab((STORE_PANEL_TAB)Enum.Parse(typeof(STORE_PANEL_TAB), UIToggle.current.name.Substring("tbtn_".Length)));
	}

	/// <summary>
	/// The tab of an item is named after the part of its id after "Wealth_", lower-cased; items
	/// with no such tab are listed on the diamond tab.
	/// </summary>
	static STORE_PANEL_TAB GetTab(ITEM_ID item_id)
	{
		string tab_name = item_id.ToString().Split('_')[1].ToLower();
		if (!Enum.IsDefined(typeof(STORE_PANEL_TAB), tab_name))
			return STORE_PANEL_TAB.diamond;
		return (STORE_PANEL_TAB)Enum.Parse(typeof(STORE_PANEL_TAB), tab_name);
	}

	void ShowTab(STORE_PANEL_TAB spt)
	{
		m_focus_tab = spt;

		m_b_setting_tbtns = true;
		foreach (UIToggle tbtn in m_l_tbtns)
		{
			bool b_on = (tbtn.name == "tbtn_" + spt.ToString());
			if (tbtn.value != b_on)
				tbtn.value = b_on;
		}
		m_b_setting_tbtns = false;

		LoadGridData(spt);
	}

	void LoadGridData(STORE_PANEL_TAB spt)
	{
		// Old cells are hidden at once, because Destroy waits for the end of the frame and the new
		// cells reuse their names.
		List<GameObject> l_old = new List<GameObject>();
		foreach (Transform sitem_tf in m_grd_items.transform)
		{
			l_old.Add(sitem_tf.gameObject);
		}
		foreach (GameObject go in l_old)
		{
			go.SetActive(false);
			SingleTon<GameObjectPoolMgr>.inst.Destroy(go);
		}

		foreach (ShopItemDataRow row in SingleTon<DbMgr>.inst.GetComponent<ShopItemDataTable>().items)
		{
			if (GetTab(row.item_id) != spt)
				continue;

			GameObject sitem = SingleTon<GameObjectPoolMgr>.inst.Create("sitem_store_item", Vector3.zero, Quaternion.identity, SingleTon<GuiMgr>.inst.gameObject.transform, true);
			sitem.name = "sitem_store_" + row.n_id.ToString().ToLower();
			UpdateSitem(sitem.transform, row);

			STORE_ITEM_ID sid = row.n_id;
			EventDelegate.Set(sitem.GetComponent<UIButton>().onClick, delegate() { OnBtnBuy(sid); });

			m_grd_items.AddChild(sitem.transform);
			sitem.transform.localScale = Vector3.one;
		}
		m_grd_items.Reposition();
	}

	void UpdateSitem(Transform tf, ShopItemDataRow row)
	{
		tf.FindChild("spr_item_icon").GetComponent<UISprite>().spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(row.item_id);
		tf.FindChild("lbl_item_value").GetComponent<UILabel>().text = row.n_item_value.ToString("#,##0");
		tf.FindChild("spr_cost_icon").GetComponent<UISprite>().spriteName = SingleTon<DbMgr>.inst.GetIconCostSpriteName(row.cost_id);

		// Cash prices are kept in cents.
		string str_cost = row.n_cost_value.ToString("#,##0");
		if (row.cost_id == COST_ID.Cash)
			str_cost = string.Format("${0:0.00}", row.n_cost_value / 100f);
		tf.FindChild("lbl_cost").GetComponent<UILabel>().text = str_cost;
	}

	static ITEM_ID GetCostItemId(COST_ID cost_id)
	{
		if (cost_id == COST_ID.Gold)
			return ITEM_ID.Wealth_Gold;
		return ITEM_ID.Wealth_Diamond;
	}

	public void OnBtnBuy(STORE_ITEM_ID sid)
	{
		ShopItemDataRow row = SingleTon<DbMgr>.inst.GetShopItemDataRow(sid);
		if (row == null)
			return;

		if (row.cost_id == COST_ID.Cash)
		{
			// Nothing is credited unless the billing answers paid.
			AndroidInAppPurchaseManager.instance.Purchase(row.astore_key, delegate(bool b_paid)
			{
				if (!b_paid)
				{
					SingleTon<NoticeMgr>.inst.Notice(SingleTon<LocaleMgr>.inst.Get("PurchaseFailed"));
					return;
				}
				GiveItem(row.item_id, row.n_item_value);
			});
			return;
		}

		ITEM_ID cost_item_id = GetCostItemId(row.cost_id);
		if (SingleTon<GlobalApp>.inst.GetOwnClassItemValue(cost_item_id) < row.n_cost_value)
		{
			// The shortfall prompt offers the tab that sells the missing currency.
			SingleTon<PopupDlgMgr>.inst.ShowYesNoDlg(SingleTon<LocaleMgr>.inst.Get("LackOf" + row.cost_id.ToString()),
				delegate() { ShowTab(GetTab(cost_item_id)); });
			return;
		}

		SingleTon<GuiMgr>.inst.UpdateItemCnt(cost_item_id, SingleTon<GlobalApp>.inst.AddOwnClassItemValue(cost_item_id, -row.n_cost_value));
		GiveItem(row.item_id, row.n_item_value);
	}

	void GiveItem(ITEM_ID item_id, int n_value)
	{
		SingleTon<GuiMgr>.inst.UpdateItemCnt(item_id, SingleTon<GlobalApp>.inst.AddOwnClassItemValue(item_id, n_value));
		UpdateShopItemOwnItemValue();
		SingleTon<SoundMgr>.inst.PlaySound("snd_efx_cash_register");

		string key = "REWARDED_WITH_" + item_id.ToString().Split('_')[1].ToUpper();
		SingleTon<NoticeMgr>.inst.Notice(string.Format(SingleTon<LocaleMgr>.inst.Get(key), n_value));
	}
}
