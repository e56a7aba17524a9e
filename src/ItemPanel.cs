/*
 * Shows the player's owned items in three tabbed grids (consume, equip, quest) and lets a selected
 * item be upgraded or sold through a pair of sliding buttons. Each time the panel is enabled it
 * clears the grids, refills them from the global save data through the object pool, picks which
 * tabs are visible and syncs the bottom panel's tab. Clicking an item stores it in m_focus_isi,
 * fills in the buttons' labels and prices and slides the buttons in. Tab changes, sales and
 * upgrades then read or clear that shared focus. Upgrades and sales change currency and item
 * levels in GlobalApp, then refresh the item view or rebuild its grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

public class ItemPanel : PanelBase
{
	/// <summary>
	/// Tab views that HideAllTabViews turns off. Awake empties this list, after which it holds only
	/// the views that RegisterTabView found by name.
	/// </summary>
	public List<GameObject> m_l_tab_views;

	public GameObject m_tbv_consume;
	public GameObject m_tbv_equip;
	public GameObject m_tbv_quest;

	/// <summary>
	/// Tab toggles used to show, hide, wire onChange and select tabs by name. Entries are added
	/// only by RegisterTabBtn, and the list is not cleared here.
	/// </summary>
	public List<UIToggle> m_l_tbtns;

	public GameObject m_tbtn_consume;
	public GameObject m_tbtn_equip;
	public GameObject m_tbtn_quest;

	public UIGrid m_grd_consume;
	public UIGrid m_grd_equip;
	public UIGrid m_grd_quest;

	public GameObject m_grp_item_dlg;

	public UITexture m_tex_bg;

	public GameObject m_grp_appendix_btn;
	
	/// <summary>
	/// Position of the sell/upgrade group when shown. Awake overwrites the inspector value with the
	/// group's starting local position, so the scene layout decides it.
	/// </summary>
	public Vector3 m_show_appendix_btn_lpos = Vector3.zero;
	/// <summary>
	/// Position the group moves to when hidden. StartOutFocusDirect compares against it exactly to
	/// tell whether the group is already away.
	/// </summary>
	public Vector3 m_hide_appendix_btn_lpos = new Vector3(0.0f, -200.0f, 0.0f);
	/// <summary>
	/// Two slots the upgrade and sell buttons are placed in: the first is btn_upgrade's starting
	/// position and the second is btn_sell's. UpdateAppendixBtns puts whichever button is shown
	/// alone into the first slot.
	/// </summary>
	Vector3 m_1st_floor_btn_lpos = Vector3.zero;
	Vector3 m_2nd_floor_btn_lpos = Vector3.zero;

	public UILabel m_lbl_sell_name;
	public UILabel m_lbl_upgrade_name;

	public UILabel m_lbl_sell_price;
	public UILabel m_lbl_upgrade_cost;
	public UISprite m_spr_sell_cost_icon;
	public UISprite m_spr_upgrade_cost_icon;


	/// <summary>
	/// Tab shown when the panel opens from the lobby. It is set by SetFirstTab or by toggle
	/// changes, and forced back to consume when the panel opens over another panel.
	/// </summary>
	public ITEM_PANEL_TAB m_focus_tab = ITEM_PANEL_TAB.consume;
	/// <summary>
	/// Item whose buttons are showing. It is set on an item click, cleared by StartOutFocusDirect,
	/// and checked for null by both button handlers.
	/// </summary>
	public ItemScrollItem m_focus_isi = null;

	/// <summary>
	/// The group's positions must be read before StartBeginDirect moves the group in OnEnable;
	/// Unity runs Awake before the first OnEnable.
	/// </summary>
	void Awake()
	{
		m_show_appendix_btn_lpos = m_grp_appendix_btn.transform.localPosition;
		m_1st_floor_btn_lpos = m_grp_appendix_btn.transform.FindChild("btn_upgrade").localPosition;
		m_2nd_floor_btn_lpos = m_grp_appendix_btn.transform.FindChild("btn_sell").localPosition;

		m_l_tab_views.Clear();
		
		// Each tab field left empty in the inspector is looked up under m_grp_item_dlg by its
		// child name and added to its list.
		if(m_tbtn_consume == null)
		{
			m_tbtn_consume = RegisterTabBtn("tbtn_consume_item");
		}
		if(m_tbtn_equip == null)
		{
			m_tbtn_equip = RegisterTabBtn("tbtn_equip_item");
		}
		if(m_tbtn_quest == null)
		{
			m_tbtn_quest = RegisterTabBtn("tbtn_quest_item");
		}

		if(m_tbv_consume == null)
		{
			m_tbv_consume = RegisterTabView("tbv_consume_item");
		}
		if(m_tbv_equip == null)
		{
			m_tbv_equip = RegisterTabView("tbv_equip_item");
		}
		if(m_tbv_quest == null)
		{
			m_tbv_quest = RegisterTabView("tbv_quest_item");
		}
	}
	
	/// <summary>
	/// Callbacks are wired once here, so the tab toggles and the sell/upgrade buttons keep them
	/// across later disable and enable cycles.
	/// </summary>
	void Start()
	{
		InitToggleBtnCallBack();
		InitAppendixBtnCallback();
	}
	
	void OnEnable()
	{
		// Intro animation first, then data. Old grid children are destroyed before new ones are
		// added, and the consume tab is refilled on every opening because it is the only tab shown
		// over another panel.
		StartBeginDirect();
		InitTabGridData();
		LoadConsumeTabGridData();
		// Equip and quest tabs are filled only when no panel is under this one (opened from the lobby). From any
		// other panel, only the consume tab button and view are shown.
		if(SingleTon<GuiMgr>.inst.PeekPrevPanel() == GuiMgr.GAME_PANEL_TYPE.None)
		{
			LoadEquipTabGridData();
			LoadQuestTabGridData();

			ShowAllTabBtns();
			ShowTabView(m_focus_tab);
		}
		else
		{
			m_focus_tab = ITEM_PANEL_TAB.consume;
			ShowTabBtn(ITEM_PANEL_TAB.consume);
			ShowTabView(ITEM_PANEL_TAB.consume);
		}

		// Only the consume grid, just filled above, gets its wear buttons set.
		UpdateOwnItemWearBtns();
		
		SetBottomPanelFocusTab();

		updateBtnLocale();

		// Reapplies the focused tab after the branch above; pushed over another panel, that is the
		// consume tab.
		ShowTabViewFromFocusedTab();
		updateBtnLocale();
	}

	/// <summary>
	/// Leaves the bottom panel on its consume tab, whatever tab was last focused here.
	/// </summary>
	void OnDisable()
	{
		SingleTon<GuiMgr>.inst.SetBommonPanelFirstTab(BOTTOM_PANEL_TAB.consume);
	}

	/// <summary>
	/// Finds a child of the dialog by exact name. If the child is missing, FindChild returns null
	/// and the .gameObject access throws.
	/// </summary>
	GameObject RegisterTabBtn(string tbtn_name)
	{
		GameObject tbtn = m_grp_item_dlg.transform.FindChild(tbtn_name).gameObject;
		m_l_tbtns.Add(tbtn.GetComponent<UIToggle>());

		return tbtn;
	}

	GameObject RegisterTabView(string tbv_name)
	{
		GameObject tbv = m_grp_item_dlg.transform.FindChild(tbv_name).gameObject; 
		m_l_tab_views.Add(tbv);
		
		return tbv;
	}

	/// <summary>
	/// Shows a single tab button. It is used when the panel is stacked on another panel, so the
	/// player cannot leave the consume tab.
	/// </summary>
	void ShowTabBtn(ITEM_PANEL_TAB ipt)
	{
		HideAllTabBtns();
		if(ipt == ITEM_PANEL_TAB.consume)
		{
			m_tbtn_consume.SetActive(true);
		}
		else if(ipt == ITEM_PANEL_TAB.equip)
		{
			m_tbtn_equip.SetActive(true);
		}
		else if(ipt == ITEM_PANEL_TAB.quest)
		{
			m_tbtn_quest.SetActive(true);
		}
	}

	void HideAllTabBtns()
	{
		foreach(UIToggle tbtn in m_l_tbtns)
		{
			tbtn.gameObject.SetActive(false);
		}
	}

	void ShowAllTabBtns()
	{
		foreach(UIToggle tbtn in m_l_tbtns)
		{
			tbtn.gameObject.SetActive(true);
		}
	}	

	/// <summary>
	/// Hides every registered view, then shows the one for ipt. A value that matches none of the
	/// branches leaves all views hidden.
	/// </summary>
	void ShowTabView(ITEM_PANEL_TAB ipt)
	{
		HideAllTabViews();
		if(ipt == ITEM_PANEL_TAB.consume)
		{
			m_tbv_consume.SetActive(true);
		}
		else if(ipt == ITEM_PANEL_TAB.equip)
		{
			m_tbv_equip.SetActive(true);
		}
		else if(ipt == ITEM_PANEL_TAB.quest)
		{
			m_tbv_quest.SetActive(true);
		}
	}

	void HideAllTabViews()
	{
		foreach(GameObject tbv in m_l_tab_views)
		{
			tbv.SetActive(false);
		}
	}

	/// <summary>
	/// The sell and upgrade buttons are found as the grandparents of their price labels, so each
	/// label must stay two levels under its button. EventDelegate.Set replaces the onClick list, so
	/// handlers do not stack.
	/// </summary>
	void InitAppendixBtnCallback()
	{
		UIButton btn_sell = m_lbl_sell_price.transform.parent.parent.GetComponent<UIButton>();
		UIButton btn_upgrade = m_lbl_upgrade_cost.transform.parent.parent.GetComponent<UIButton>();

		EventDelegate.Set(btn_sell.onClick, OnBtnSell);
		EventDelegate.Set(btn_upgrade.onClick, OnBtnUpgrade);
	}

	/// <summary>
	/// Snaps the sell/upgrade group to its hidden spot and fades the background from 0 to 0.7 alpha
	/// over 0.3 s. After a 0.3 s delay, it springs the dialog up from zero scale over 0.1 s.
	/// </summary>
	void StartBeginDirect()
	{
		m_grp_appendix_btn.transform.localPosition = m_hide_appendix_btn_lpos;

		m_tex_bg.alpha = 0.0f;
		TweenAlpha ta = TweenAlpha.Begin(m_tex_bg.gameObject, 0.3f, 0.7f);
		ta.from = 0.0f;
		ta.method = UITweener.Method.EaseInOut;

		// The scale is reset to one first because iTween.ScaleFrom animates back to the object's
		// current scale, which then becomes the end point.
		m_grp_item_dlg.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		iTween.ScaleFrom(m_grp_item_dlg, iTween.Hash("delay", 0.3f
		                                             , "time", 0.1f
		                                             , "easeType", "spring"
		                                             , "scale", new Vector3(0.0f, 0.0f, 0.0f)));
		SingleTon<SoundMgr>.inst.PlaySound("snd_efx_widget_appear", 0.3f);

	}

	/// <summary>
	/// Clears all three grids, including equip and quest, which OnEnable refills only when the
	/// panel opens from the lobby.
	/// </summary>
	void InitTabGridData()
	{
		InitConsumeTabGridData();
		InitEquipTabGridData();
		InitQuestTabGridData();
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so each child is deactivated here to disappear
	/// at once while the loop still walks the child list.
	/// </summary>
	void InitConsumeTabGridData()
	{
		foreach(Transform sitemTf in m_grd_consume.transform)
		{
			sitemTf.gameObject.SetActive(false);
			Destroy(sitemTf.gameObject);
		}
	}

	void InitEquipTabGridData()
	{
		foreach(Transform sitemTf in m_grd_equip.transform)
		{
			sitemTf.gameObject.SetActive(false);
			Destroy(sitemTf.gameObject);
		}
	}

	void InitQuestTabGridData()
	{
		foreach(Transform sitemTf in m_grd_quest.transform)
		{
			sitemTf.gameObject.SetActive(false);
			Destroy(sitemTf.gameObject);
		}
	}

	/// <summary>
	/// Walks the consume ids by value, from Consume_Heart through Consume_Reserved inclusive. Each
	/// value is used as an index into l_own_class_items, so the enum order must match that list.
	/// Items with a count of zero or less are skipped.
	/// </summary>
	void LoadConsumeTabGridData()
	{
		for(int i = (int)ITEM_ID.Consume_Heart; i <= (int)ITEM_ID.Consume_Reserved; i++)
		{
			OwnItemObscured ownItem = SingleTon<GlobalApp>.inst.m_lsd.l_own_class_items[i];
			if((int)ownItem.n_cnt <= 0)
			{
				continue;
			}

			GameObject sitem = SingleTon<GameObjectPoolMgr>.inst.Create("sitem_consume_item", Vector3.zero, Quaternion.identity, SingleTon<GuiMgr>.inst.gameObject.transform, true);
			ItemScrollItem isi = sitem.GetComponent<ItemScrollItem>();
			isi.Open(ownItem.item_id, (int)ownItem.n_cnt, string.Empty);
			
			UIButton sitem_btn = sitem.GetComponent<UIButton>();
			// Built from a method name plus a parameter so that each button passes its own
			// ItemScrollItem to OnSitemBtnClick. The method is resolved by name, so renaming
			// OnSitemBtnClick breaks every item click.
			EventDelegate event_dlgt = new EventDelegate();
			event_dlgt.target = this;
			event_dlgt.methodName = "OnSitemBtnClick";
			event_dlgt.parameters[0].value = isi;
			event_dlgt.parameters[0].expectedType = typeof(ItemScrollItem);
			EventDelegate.Set(sitem_btn.onClick, event_dlgt);
			
			// The suffix is the item id value, keeping the names of pooled items distinct, e.g. id
			// value 3 gives a name ending in "_3".
			sitem.name = sitem.name + "_" + i;
			m_grd_consume.AddChild(sitem.transform);
			// Scale is forced to one after the item is moved from GuiMgr's object into the grid.
			sitem.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// The equip and quest grids share l_own_object_items and split it by DbMgr item type. grp_idx
	/// counts only matches, so the first equip item is named with _0 even if quest items come
	/// before it.
	/// </summary>
	void LoadEquipTabGridData()
	{
		int grp_idx = 0;
		foreach(OwnItemObscured ownItem in SingleTon<GlobalApp>.inst.m_lsd.l_own_object_items)
		{
			if(SingleTon<DbMgr>.inst.GetItemType(ownItem.item_id) != ITEM_TYPE.Equip)
			{
				continue;
			}

			GameObject sitem = SingleTon<GameObjectPoolMgr>.inst.Create("sitem_equip_item", Vector3.zero, Quaternion.identity, SingleTon<GuiMgr>.inst.gameObject.transform, true);
			ItemScrollItem isi = sitem.GetComponent<ItemScrollItem>();
			// Passing the uid lets later upgrade and sell calls address this particular copy;
			// consume items get an empty uid and are addressed by id.
			isi.Open(ownItem.item_id, (int)ownItem.n_cnt, ownItem.uid);

			UIButton sitem_btn = sitem.GetComponent<UIButton>();
			EventDelegate event_dlgt = new EventDelegate();
			event_dlgt.target = this;
			event_dlgt.methodName = "OnSitemBtnClick";
			event_dlgt.parameters[0].value = isi;
			event_dlgt.parameters[0].expectedType = typeof(ItemScrollItem);
			EventDelegate.Set(sitem_btn.onClick, event_dlgt);

			sitem.name = sitem.name + "_" + grp_idx;
			m_grd_equip.AddChild(sitem.transform);
			sitem.transform.localScale = Vector3.one;
			
			grp_idx++;
		}
	}

	void LoadQuestTabGridData()
	{
		int grp_idx = 0;
		foreach(OwnItemObscured ownItem in SingleTon<GlobalApp>.inst.m_lsd.l_own_object_items)
		{
			if(SingleTon<DbMgr>.inst.GetItemType(ownItem.item_id) != ITEM_TYPE.Quest)
			{
				continue;
			}

			GameObject sitem = SingleTon<GameObjectPoolMgr>.inst.Create("sitem_quest_item", Vector3.zero, Quaternion.identity, SingleTon<GuiMgr>.inst.gameObject.transform, true);
			ItemScrollItem isi = sitem.GetComponent<ItemScrollItem>();
			isi.Open(ownItem.item_id, (int)ownItem.n_cnt, ownItem.uid);

			UIButton sitem_btn = sitem.GetComponent<UIButton>();
			EventDelegate event_dlgt = new EventDelegate();
			event_dlgt.target = this;
			event_dlgt.methodName = "OnSitemBtnClick";
			event_dlgt.parameters[0].value = isi;
			event_dlgt.parameters[0].expectedType = typeof(ItemScrollItem);
			EventDelegate.Set(sitem_btn.onClick, event_dlgt);
			
			sitem.name = sitem.name + "_" + grp_idx;
			m_grd_quest.AddChild(sitem.transform);
			sitem.transform.localScale = Vector3.one;

			grp_idx++;
		}
	}

	public void UpdateOwnItemWearBtns()
	{
		UpdateGridOwnItemWearBtns(m_grd_consume.transform);
	}

	void UpdateGridOwnItemWearBtns(Transform tf_grid)
	{
		foreach(Transform sitem_tf in tf_grid)
		{
			ItemScrollItem isi = sitem_tf.gameObject.GetComponent<ItemScrollItem>();
			// An item id found in l_consume_item_slots counts as worn, so wear-on is disabled and
			// wear-off is enabled. An id that is not found gets the reverse.
			if(SingleTon<GlobalApp>.inst.m_lsd.l_consume_item_slots.IndexOf(isi.m_item_id) < 0)
			{
				isi.m_btn_wear_on.isEnabled = true;
				isi.m_btn_wear_off.isEnabled = false;
			}
			else
			{
				isi.m_btn_wear_on.isEnabled = false;
				isi.m_btn_wear_off.isEnabled = true;
			}
		}
	}

	/// <summary>
	/// onChange fires both for the toggle turning off and for the one turning on;
	/// SetFocusTabFromUIToggleCurrent ignores the toggle turning off.
	/// </summary>
	public void InitToggleBtnCallBack()
	{
		foreach(UIToggle tbtn in m_l_tbtns)
		{
			EventDelegate.Set(tbtn.onChange, OnTabChange);
		}
	}

	public void OnCenterItem(GameObject centeredObject)
	{
		if(centeredObject == null)
		{
			return;
		}
		

	}

	/// <summary>
	/// Only children whose names begin with "btn_" are treated as buttons; everything else in the
	/// group is left alone.
	/// </summary>
	void EnableAppendixBtn(bool b_value)
	{
		foreach(Transform appendix_btn_tf in m_grp_appendix_btn.transform)
		{
			if(appendix_btn_tf.name.StartsWith("btn_"))
			{
                UIButton appendix_btn = appendix_btn_tf.gameObject.GetComponent<UIButton>();
                appendix_btn.isEnabled = b_value;
			}
		}
	}

	/// <summary>
	/// This iTween callback is named by string in both move tweens, so it runs after sliding in and
	/// after sliding out and re-enables the buttons each time.
	/// </summary>
	public void OnAppendixBtnMoveComplete()
	{
		EnableAppendixBtn(true);
	}

	/// <summary>
	/// A tab switch re-reads the focus from the clicked toggle, drops the focused item and slides
	/// the buttons away, then sends the matching tab to the bottom panel.
	/// </summary>
	public void OnTabChange()
	{
		SetFocusTabFromUIToggleCurrent();
		StartOutFocusDirect();
		
		SetBottomPanelFocusTab();
	}

	/// <summary>
	/// The group is snapped to the hidden spot before the tween, so a second item click restarts
	/// the slide-in from below instead of continuing from wherever the group was.
	/// </summary>
	void StartInFocusDirect(ItemScrollItem isi)
	{
        m_focus_isi = isi;
		
		m_grp_appendix_btn.transform.localPosition = m_hide_appendix_btn_lpos;
		iTween.MoveTo(m_grp_appendix_btn, iTween.Hash("time", 0.3f
		                                              , "easeType", "spring"
		                                              , "islocal", true
		                                              , "position", m_show_appendix_btn_lpos
		                                              , "oncompletetarget", this.gameObject
		                                              , "oncomplete", "OnAppendixBtnMoveComplete"));

		SingleTon<SoundMgr>.inst.PlaySound("snd_efx_swipe", 0.0f);
	}

	/// <summary>
	/// Returns early when the group sits exactly at the hidden spot, e.g. right after
	/// StartBeginDirect, so no tween or sound plays. m_focus_isi is still cleared in that case.
	/// </summary>
	void StartOutFocusDirect()
	{
		m_focus_isi = null;
	
		if(m_grp_appendix_btn.transform.localPosition == m_hide_appendix_btn_lpos)
		{
			return;
		}

		m_grp_appendix_btn.transform.localPosition =  m_show_appendix_btn_lpos;
		iTween.MoveTo(m_grp_appendix_btn, iTween.Hash("time", 0.3f
		                                              , "easeType", "spring"
		                                              , "islocal", true
		                                              , "position", m_hide_appendix_btn_lpos
		                                              , "oncompletetarget", this.gameObject
		                                              , "oncomplete", "OnAppendixBtnMoveComplete"));

		SingleTon<SoundMgr>.inst.PlaySound("snd_efx_swipe", 0.0f);
	}

	/// <summary>
	/// Selects the toggle after the frame ends. Setting value fires its onChange, which reaches
	/// OnTabChange, so this also clears the focused item and updates the bottom panel.
	/// </summary>
	IEnumerator CoShowTabBtnFromFocusedTab(ITEM_PANEL_TAB ipt)
	{
		yield return new WaitForEndOfFrame();
		foreach(UIToggle tbtn in m_l_tbtns)
		{
			// Matches on a name suffix, so a toggle name must end with the enum name and "_item"
			// for its tab to be selected here.
			if(tbtn.name.EndsWith(ipt.ToString() + "_item"))
			{
				tbtn.value = true;
			}
		}
	}

	public void ShowTabViewFromFocusedTab()
	{
		ITEM_PANEL_TAB ipt = m_focus_tab;
		ShowTabView(ipt);
		StartCoroutine(CoShowTabBtnFromFocusedTab(ipt));
	}

	/// <summary>
	/// Only stores the tab. It takes effect on the next OnEnable or on a call to
	/// ShowTabViewFromFocusedTab.
	/// </summary>
	public void SetFirstTab(ITEM_PANEL_TAB ipt)
	{
		m_focus_tab = ipt;
	}

	/// <summary>
	/// Reads the tab from the second underscore-separated part of the toggle name. For example,
	/// "tbtn_equip_item" splits into "tbtn", "equip" and "item", and Enum.Parse of "equip" gives
	/// ITEM_PANEL_TAB.equip. A name without a second part, or whose second part is not an enum
	/// name, throws.
	/// </summary>
	void SetFocusTabFromUIToggleCurrent()
	{
		if(!UIToggle.current.value)
		{
			return;
		}

		foreach(UIToggle tbtn in m_l_tbtns)
		{
			if(UIToggle.current == tbtn)
			{
				string[] splited_n = tbtn.name.Split('_');
				string tap_s = splited_n[1];
				m_focus_tab = (ITEM_PANEL_TAB)(Enum.Parse(typeof(ITEM_PANEL_TAB), tap_s));
				ShowTabView(m_focus_tab);
				break;
			}
		}
	}

	/// <summary>
	/// The buttons are filled in before the slide starts, so the group arrives with the right
	/// labels and positions.
	/// </summary>
	public void OnSitemBtnClick(ItemScrollItem isi)
	{
		UpdateAppendixBtns(isi);
		StartInFocusDirect(isi);
	}

	/// <summary>
	/// Cost of the next level. At a rarity-up point reported by DbMgr, it shows the rarity-up cost
	/// in Bluestar with the RARITY_UP label; otherwise it shows the level-up cost in Gold with
	/// LEVEL_UP. The "#,##0" format groups thousands, so under a comma-separated culture 12500
	/// shows as "12,500" and 0 shows as "0".
	/// </summary>
	void UpdateClassItemUpgradeBtn(UIButton btn_upgrade, ItemScrollItem isi)
	{
		int up_cost = 0;
		int next_lvl = SingleTon<GlobalApp>.inst.GetOwnClassItemLevel(isi.m_item_id) + 1;
		if(SingleTon<DbMgr>.inst.IsClassItemRarityUpTime(isi.m_item_id))
		{
			up_cost = SingleTon<DbMgr>.inst.GetItemRarityUpCost(isi.m_item_id, next_lvl);
			m_spr_upgrade_cost_icon.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(ITEM_ID.Wealth_Bluestar);
			m_lbl_upgrade_name.text = SingleTon<LocaleMgr>.inst.Get("RARITY_UP");
		}
		else
		{
			up_cost = SingleTon<DbMgr>.inst.GetItemLevelUpCost(isi.m_item_id, next_lvl);
			m_spr_upgrade_cost_icon.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(ITEM_ID.Wealth_Gold);
			m_lbl_upgrade_name.text = SingleTon<LocaleMgr>.inst.Get("LEVEL_UP");
		}

		m_lbl_upgrade_cost.text = up_cost.ToString("#,##0");;
	}

	/// <summary>
	/// Same as the class version, except the level and rarity-up state are keyed by the item's uid;
	/// the cost tables are still looked up by item id.
	/// </summary>
	void UpdateObjectItemUpgradeBtn(UIButton btn_upgrade, ItemScrollItem isi)
	{
		int up_cost = 0;
		int next_lvl = SingleTon<GlobalApp>.inst.GetOwnObjectItemLevel(isi.m_item_uid) + 1;
		if(SingleTon<DbMgr>.inst.IsObjectItemRarityUpTime(isi.m_item_uid))
		{
			up_cost = SingleTon<DbMgr>.inst.GetItemRarityUpCost(isi.m_item_id, next_lvl);
			m_spr_upgrade_cost_icon.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(ITEM_ID.Wealth_Bluestar);
			m_lbl_upgrade_name.text = SingleTon<LocaleMgr>.inst.Get("RARITY_UP");
		}
		else
		{
			up_cost = SingleTon<DbMgr>.inst.GetItemLevelUpCost(isi.m_item_id, next_lvl);
			m_spr_upgrade_cost_icon.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(ITEM_ID.Wealth_Gold);
			m_lbl_upgrade_name.text = SingleTon<LocaleMgr>.inst.Get("LEVEL_UP");
		}
		
		m_lbl_upgrade_cost.text = up_cost.ToString("#,##0");;
	}

	/// <summary>
	/// Level and rarity-up state come from the uid. Both branches charge the Gold level-up cost,
	/// and only the label key differs.
	/// </summary>
	void UpdateQuestItemUpgradeBtn(UIButton btn_upgrade, ItemScrollItem isi)
	{
		int up_cost = 0;
		int next_lvl = SingleTon<GlobalApp>.inst.GetOwnObjectItemLevel(isi.m_item_uid) + 1;
		if(SingleTon<DbMgr>.inst.IsObjectItemRarityUpTime(isi.m_item_uid))
		{
			up_cost = SingleTon<DbMgr>.inst.GetItemLevelUpCost(isi.m_item_id, next_lvl);
			m_spr_upgrade_cost_icon.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(ITEM_ID.Wealth_Gold);
			m_lbl_upgrade_name.text = SingleTon<LocaleMgr>.inst.Get("RARITY_UP");
		}
		else
		{
			up_cost = SingleTon<DbMgr>.inst.GetItemLevelUpCost(isi.m_item_id, next_lvl);
			m_spr_upgrade_cost_icon.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(ITEM_ID.Wealth_Gold);
			m_lbl_upgrade_name.text = SingleTon<LocaleMgr>.inst.Get("LEVEL_UP");
		}
		
		m_lbl_upgrade_cost.text = up_cost.ToString("#,##0");;
	}

	/// <summary>
	/// Sale prices are looked up by uid: equip items sell for Gold and quest items for Bluestar.
	/// </summary>
	void UpdateEquipItemSellBtn(UIButton btn_sell, ItemScrollItem isi)
	{
		int sell_price = SingleTon<DbMgr>.inst.GetItemSellGoldPrice(isi.m_item_uid);
		m_spr_sell_cost_icon.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(ITEM_ID.Wealth_Gold);
		m_lbl_sell_price.text = sell_price.ToString("#,##0");;
	}

	void UpdateQuestItemSellBtn(UIButton btn_sell, ItemScrollItem isi)
	{
		int sell_price = SingleTon<DbMgr>.inst.GetItemSellBluestarPrice(isi.m_item_uid);
		m_spr_sell_cost_icon.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(ITEM_ID.Wealth_Bluestar);
		m_lbl_sell_price.text = sell_price.ToString("#,##0");;
	}

	/// <summary>
	/// Both buttons are hidden first, then only the ones that apply are shown. Consume items get
	/// upgrade alone, and no button at max level. Equip and quest items at max level get sell alone
	/// in the first slot; otherwise upgrade goes in the first slot and sell in the second. Any
	/// other item type leaves both hidden.
	/// </summary>
	void UpdateAppendixBtns(ItemScrollItem isi)
	{
		UIButton btn_sell = m_lbl_sell_price.transform.parent.parent.GetComponent<UIButton>();
		UIButton btn_upgrade = m_lbl_upgrade_cost.transform.parent.parent.GetComponent<UIButton>();

		btn_sell.gameObject.SetActive(false);
		btn_upgrade.gameObject.SetActive(false);
		if(SingleTon<DbMgr>.inst.GetItemType(isi.m_item_id) == ITEM_TYPE.Consume)
		{
			if(!SingleTon<DbMgr>.inst.IsItemUpgradeMax(SingleTon<GlobalApp>.inst.GetOwnClassItemLevel(isi.m_item_id)))
			{
				btn_upgrade.transform.localPosition = m_1st_floor_btn_lpos;
				btn_upgrade.gameObject.SetActive(true);
				UpdateClassItemUpgradeBtn(btn_upgrade, isi);
			}
			
		}
		else if(SingleTon<DbMgr>.inst.GetItemType(isi.m_item_id) == ITEM_TYPE.Equip)
		{
			if(SingleTon<DbMgr>.inst.IsItemUpgradeMax(SingleTon<GlobalApp>.inst.GetOwnObjectItemLevel(isi.m_item_uid)))
			{
				btn_sell.transform.localPosition = m_1st_floor_btn_lpos;
				btn_sell.gameObject.SetActive(true);
				UpdateEquipItemSellBtn(btn_sell, isi);
			}
			else
			{
				btn_upgrade.transform.localPosition = m_1st_floor_btn_lpos;
				btn_upgrade.gameObject.SetActive(true);
				btn_sell.transform.localPosition = m_2nd_floor_btn_lpos;
				btn_sell.gameObject.SetActive(true);

				UpdateObjectItemUpgradeBtn(btn_upgrade, isi);
				UpdateEquipItemSellBtn(btn_sell, isi);
			}

		}
		else if(SingleTon<DbMgr>.inst.GetItemType(isi.m_item_id) == ITEM_TYPE.Quest)
		{
			if(SingleTon<DbMgr>.inst.IsItemUpgradeMax(SingleTon<GlobalApp>.inst.GetOwnObjectItemLevel(isi.m_item_uid)))
			{
				btn_sell.transform.localPosition = m_1st_floor_btn_lpos;
				btn_sell.gameObject.SetActive(true);
				UpdateQuestItemSellBtn(btn_sell, isi);
			}
			else
			{
				btn_upgrade.transform.localPosition = m_1st_floor_btn_lpos;
				btn_upgrade.gameObject.SetActive(true);
				btn_sell.transform.localPosition = m_2nd_floor_btn_lpos;
				btn_sell.gameObject.SetActive(true);
				
				UpdateQuestItemUpgradeBtn(btn_upgrade, isi);
				UpdateQuestItemSellBtn(btn_sell, isi);
			}
		}
	}

	/// <summary>
	/// For each type, the next level is the current level plus one. Levels of 80 or above are
	/// refused with a MaxLevel popup. The cost is checked against the owned currency, and a
	/// shortfall opens a store prompt whose callback sets the store's first tab to diamond.
	/// Otherwise the currency is debited, the level saved, and the item view and buttons refreshed.
	/// </summary>
	public void OnBtnUpgrade()
	{		
		if(m_focus_isi == null)
		{
			return;
		}

		int next_lvl = 0;
		
		if(SingleTon<DbMgr>.inst.GetItemType(m_focus_isi.m_item_id) == ITEM_TYPE.Consume)
		{
			next_lvl = SingleTon<GlobalApp>.inst.GetOwnClassItemLevel(m_focus_isi.m_item_id) + 1;
			// A current level of 79 gives next_lvl 80 and is refused, so 79 is the highest level
			// reached through this button.
			if(next_lvl >= 80)
			{
				SingleTon<PopupDlgMgr>.inst.ShowOkDlg(SingleTon<LocaleMgr>.inst.Get("MaxLevel"), null);
				return;
			}
			
			if(!SingleTon<DbMgr>.inst.IsClassItemRarityUpTime(m_focus_isi.m_item_id))
			{
				int up_cost = SingleTon<DbMgr>.inst.GetItemLevelUpCost(m_focus_isi.m_item_id, next_lvl);
				if(SingleTon<GlobalApp>.inst.GetOwnClassItemValue(ITEM_ID.Wealth_Gold) < up_cost)
				{
					SingleTon<PopupDlgMgr>.inst.ShowStoreNoDlg(SingleTon<LocaleMgr>.inst.Get("LackOfGold")
					                                           , new EventDelegate.Callback(() => SingleTon<GuiMgr>.inst.SetStorePanelFirstTab(STORE_PANEL_TAB.diamond)));
					return;
				}
				// AddOwnClassItemValue is given the negated cost, and its return value is passed
				// to GuiMgr.UpdateItemCnt for the Gold display.
				SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Gold, SingleTon<GlobalApp>.inst.AddOwnClassItemValue(ITEM_ID.Wealth_Gold, -up_cost, true));
				SingleTon<SoundMgr>.inst.PlaySound("snd_efx_MUSIC_EFFECT_Orchestral_Brass_Positive_01_stereo", 0.0f); 
			}
			else
			{
				int up_cost = SingleTon<DbMgr>.inst.GetItemRarityUpCost(m_focus_isi.m_item_id, next_lvl);
				if(SingleTon<GlobalApp>.inst.GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar) < up_cost)
				{
					SingleTon<PopupDlgMgr>.inst.ShowStoreNoDlg(SingleTon<LocaleMgr>.inst.Get("LackOfBluestar")
					                                           , new EventDelegate.Callback(() => SingleTon<GuiMgr>.inst.SetStorePanelFirstTab(STORE_PANEL_TAB.diamond)));
					return;
				}
				SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Bluestar, SingleTon<GlobalApp>.inst.AddOwnClassItemValue(ITEM_ID.Wealth_Bluestar, -up_cost, true));
				SingleTon<SoundMgr>.inst.PlaySound("snd_efx_MUSIC_EFFECT_Orchestral_Brass_Positive_12_stereo", 0.0f);
			}
			
			SingleTon<GlobalApp>.inst.SetOwnClassItemLevel(m_focus_isi.m_item_id, next_lvl);
		}
		else if(SingleTon<DbMgr>.inst.GetItemType(m_focus_isi.m_item_id) == ITEM_TYPE.Equip)
		{
			next_lvl = SingleTon<GlobalApp>.inst.GetOwnObjectItemLevel(m_focus_isi.m_item_uid) + 1;
			if(next_lvl >= 80)
			{
				SingleTon<PopupDlgMgr>.inst.ShowOkDlg(SingleTon<LocaleMgr>.inst.Get("MaxLevel"), null);
				return;
			}
			
			if(!SingleTon<DbMgr>.inst.IsObjectItemRarityUpTime(m_focus_isi.m_item_uid))
			{
				int up_cost = SingleTon<DbMgr>.inst.GetItemLevelUpCost(m_focus_isi.m_item_id, next_lvl);
				if(SingleTon<GlobalApp>.inst.GetOwnClassItemValue(ITEM_ID.Wealth_Gold) < up_cost)
				{
					SingleTon<PopupDlgMgr>.inst.ShowStoreNoDlg(SingleTon<LocaleMgr>.inst.Get("LackOfGold")
					                                           , new EventDelegate.Callback(() => SingleTon<GuiMgr>.inst.SetStorePanelFirstTab(STORE_PANEL_TAB.diamond)));
					return;
				}
				SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Gold, SingleTon<GlobalApp>.inst.AddOwnClassItemValue(ITEM_ID.Wealth_Gold, -up_cost, true));
				SingleTon<SoundMgr>.inst.PlaySound("snd_efx_MUSIC_EFFECT_Orchestral_Brass_Positive_01_stereo", 0.0f); 
			}
			else
			{
				int up_cost = SingleTon<DbMgr>.inst.GetItemRarityUpCost(m_focus_isi.m_item_id, next_lvl);
				if(SingleTon<GlobalApp>.inst.GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar) < up_cost)
				{
					SingleTon<PopupDlgMgr>.inst.ShowStoreNoDlg(SingleTon<LocaleMgr>.inst.Get("LackOfBluestar")
					                                           , new EventDelegate.Callback(() => SingleTon<GuiMgr>.inst.SetStorePanelFirstTab(STORE_PANEL_TAB.diamond)));
					return;
				}
				SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Bluestar, SingleTon<GlobalApp>.inst.AddOwnClassItemValue(ITEM_ID.Wealth_Bluestar, -up_cost, true));
				SingleTon<SoundMgr>.inst.PlaySound("snd_efx_MUSIC_EFFECT_Orchestral_Brass_Positive_12_stereo", 0.0f);
			}
			
			SingleTon<GlobalApp>.inst.SetOwnObjectItemLevel(m_focus_isi.m_item_uid, next_lvl);
		}
		else if(SingleTon<DbMgr>.inst.GetItemType(m_focus_isi.m_item_id) == ITEM_TYPE.Quest)
		{
			next_lvl = SingleTon<GlobalApp>.inst.GetOwnObjectItemLevel(m_focus_isi.m_item_uid) + 1;
			if(next_lvl >= 80)
			{
				SingleTon<PopupDlgMgr>.inst.ShowOkDlg(SingleTon<LocaleMgr>.inst.Get("MaxLevel"), null);
				return;
			}
			
			// Quest items always pay the Gold level-up cost; no rarity-up check is made here.
			int up_cost = SingleTon<DbMgr>.inst.GetItemLevelUpCost(m_focus_isi.m_item_id, next_lvl);
			if(SingleTon<GlobalApp>.inst.GetOwnClassItemValue(ITEM_ID.Wealth_Gold) < up_cost)
			{
				SingleTon<PopupDlgMgr>.inst.ShowStoreNoDlg(SingleTon<LocaleMgr>.inst.Get("LackOfGold")
				                                           , new EventDelegate.Callback(() => SingleTon<GuiMgr>.inst.SetStorePanelFirstTab(STORE_PANEL_TAB.diamond)));
				return;
			}
			SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Gold, SingleTon<GlobalApp>.inst.AddOwnClassItemValue(ITEM_ID.Wealth_Gold, -up_cost, true));
			SingleTon<SoundMgr>.inst.PlaySound("snd_efx_MUSIC_EFFECT_Orchestral_Brass_Positive_01_stereo", 0.0f);

			SingleTon<GlobalApp>.inst.SetOwnObjectItemLevel(m_focus_isi.m_item_uid, next_lvl);
		}
		
		// The item view is updated to the new level before the buttons are recomputed.
		m_focus_isi.UpdateLevelBar(next_lvl);
		m_focus_isi.UpdateRarityBar(next_lvl);
		m_focus_isi.StartUpgradeDirect();
		m_focus_isi.UpdateDesc(next_lvl);

		// Recomputing may replace upgrade with sell alone once IsItemUpgradeMax is true for the
		// new level.
		UpdateAppendixBtns(m_focus_isi);
	}

	/// <summary>
	/// Rebuilds one grid after the current frame ends, when objects destroyed during the frame are
	/// gone. It then waits another frame end before Reposition so the grid lays out the new
	/// children.
	/// </summary>
	IEnumerator CoResetGrd(ITEM_PANEL_TAB ipt)
	{
        yield return new WaitForEndOfFrame();

        if(ipt == ITEM_PANEL_TAB.consume)
		{
            InitConsumeTabGridData();
            LoadConsumeTabGridData();
        }
		else if(ipt == ITEM_PANEL_TAB.equip)
		{
            InitEquipTabGridData();
            LoadEquipTabGridData();
        }
        else if(ipt == ITEM_PANEL_TAB.quest)
		{
            InitQuestTabGridData();
            LoadQuestTabGridData();
        }

        yield return new WaitForEndOfFrame();

        if(ipt == ITEM_PANEL_TAB.consume)
        {
            m_grd_consume.Reposition();
        }
        else if(ipt == ITEM_PANEL_TAB.equip)
        {
            m_grd_equip.Reposition();
        }
        else if(ipt == ITEM_PANEL_TAB.quest)
        {
            m_grd_quest.Reposition();
        }
	}

	/// <summary>
	/// Class items cannot be sold and return at once. The payout is credited before the item view
	/// is destroyed.
	/// </summary>
	public void OnBtnSell()
	{
		if(m_focus_isi == null)
		{
			return;
		}
		if(m_focus_isi.IsClassItem())
		{
			return;
		}

		int sell_price = 0;

		if(SingleTon<DbMgr>.inst.GetItemType(m_focus_isi.m_item_id) == ITEM_TYPE.Equip)
		{
			sell_price = SingleTon<DbMgr>.inst.GetItemSellGoldPrice(m_focus_isi.m_item_uid);
			SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Gold, SingleTon<GlobalApp>.inst.AddOwnClassItemValue(ITEM_ID.Wealth_Gold, sell_price, true));
		}
		else if(SingleTon<DbMgr>.inst.GetItemType(m_focus_isi.m_item_id) == ITEM_TYPE.Quest)
		{
			sell_price = SingleTon<DbMgr>.inst.GetItemSellBluestarPrice(m_focus_isi.m_item_uid);
			SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Bluestar, SingleTon<GlobalApp>.inst.AddOwnClassItemValue(ITEM_ID.Wealth_Bluestar, sell_price, true));
		}

		// Destroy takes effect later, so m_focus_isi can still be read below to pick the grid and
		// the uid. CoResetGrd pauses at its first yield, so DelOwnObjectItem has already removed
		// the item from the save data when the grid is rebuilt.
		Destroy(m_focus_isi.gameObject);
		if(SingleTon<DbMgr>.inst.GetItemType(m_focus_isi.m_item_id) == ITEM_TYPE.Equip)
		{
			StartCoroutine(CoResetGrd(ITEM_PANEL_TAB.equip));
		}
		else if(SingleTon<DbMgr>.inst.GetItemType(m_focus_isi.m_item_id) == ITEM_TYPE.Quest)
		{
			StartCoroutine(CoResetGrd(ITEM_PANEL_TAB.quest));
		}

		SingleTon<GlobalApp>.inst.DelOwnObjectItem(m_focus_isi.m_item_uid);

		StartOutFocusDirect();
	}

	/// <summary>
	/// Does nothing while the panel is inactive, since OnEnable rebuilds every grid on its next
	/// opening. Otherwise it rebuilds the grid now and again at frame end through CoResetGrd, which
	/// also repositions it.
	/// </summary>
	public void RefreshGrid(ITEM_PANEL_TAB ipt)
	{
		if(!gameObject.activeInHierarchy)
		{
			return;
		}

		if(ipt == ITEM_PANEL_TAB.consume)
		{
			InitConsumeTabGridData();
			LoadConsumeTabGridData();
		}
		else if(ipt == ITEM_PANEL_TAB.equip)
		{
			InitEquipTabGridData();
			LoadEquipTabGridData();
		}
		else if(ipt == ITEM_PANEL_TAB.quest)
		{
			InitQuestTabGridData();
			LoadQuestTabGridData();
		}

		StartCoroutine(CoResetGrd(ipt));
	}

	/// <summary>
	/// Destroys every equip view with a matching uid. The grid is not repositioned and the save
	/// data is not touched.
	/// </summary>
	public void DestroyEquipItem(string item_uid)
	{
		foreach(Transform sitem_tf in m_grd_equip.transform)
		{
			ItemScrollItem isi = sitem_tf.gameObject.GetComponent<ItemScrollItem>();
			if(isi.m_item_uid == item_uid)
			{
				Destroy(isi.gameObject);
			}
		}
	}

	/// <summary>
	/// Only equip maps to the bottom panel's equip tab; consume and quest both map to its consume
	/// tab.
	/// </summary>
	public void SetBottomPanelFocusTab()
	{
		if(m_focus_tab == ITEM_PANEL_TAB.equip)
		{
			SingleTon<GuiMgr>.inst.SetBommonPanelFirstTab(BOTTOM_PANEL_TAB.equip);
		}
		else
		{
			SingleTon<GuiMgr>.inst.SetBommonPanelFirstTab(BOTTOM_PANEL_TAB.consume);
		}
	}

	/// <summary>
	/// Sets the sell label text and passes the three tab button names to Utility.UpdateBtnLocale.
	/// The upgrade label is set per item by the Update...UpgradeBtn methods.
	/// </summary>
	public void updateBtnLocale()
	{
		string[] btn_names = new string[]{"tbtn_consume_item", "tbtn_equip_item", "tbtn_quest_item"};
		m_lbl_sell_name.text = SingleTon<LocaleMgr>.inst.Get("SELL");

		Utility.UpdateBtnLocale(m_grp_item_dlg.transform, btn_names);
	}
}
