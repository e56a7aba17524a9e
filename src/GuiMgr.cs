/*
 * Owns every UI panel and the navigation between them. Awake looks up any panel field left unset
 * by its child name and records each found panel in m_l_panels. ShowPanel first hides those
 * recorded panels, then activates the fixed set of panels for one panel type. The history stack
 * m_history decides which type is shown. PushPanel adds an entry, GotoPanel replaces the whole
 * stack, and OnBtnBack pops back to the previous entry. The class also refreshes currency labels,
 * consume-item buttons and store and item views, and credits rewards after a delay through a
 * coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GuiMgr : SingleTon<GuiMgr>
{
	/// <summary>
	/// Faded in and out by ShowModalLoadingScreen and HideModalLoadingScreen.
	/// </summary>
	public GameObject m_modal_black_screen;

	// 공통 인터페이스
	public GameObject m_pnl_common_left_middle;
	public GameObject m_pnl_common_right_middle;
	public GameObject m_pnl_common_center_bottom;

	public GameObject m_pnl_lobby_home;
	public GameObject m_pnl_lobby_common_right_top;
	public GameObject m_pnl_lobby_common_left_top;

	public GameObject m_pnl_revive_choose;

	public GameObject m_pnl_stage_battle;
	public GameObject m_pnl_stage_result;

	public GameObject m_pnl_store;

	public GameObject m_pnl_setting;

	public GameObject m_pnl_hero;

	public GameObject m_pnl_albumn;

	public GameObject m_pnl_item;

	public GameObject m_pnl_intro;
	public GameObject m_pnl_story_begin;
	public GameObject m_pnl_story_end;

	public GameObject m_pnl_stage_list;

	public GameObject m_pnl_video_ad;

	public GameObject m_pnl_craft;

	public GameObject m_pnl_action_reward;

	public GameObject m_pnl_pause_game;
	// right middle

	public UILabel m_lbl_user_diamond;
	public UILabel m_lbl_user_bluestar;

	// left top
	public UILabel m_lbl_user_gold;

	// center bottom
	public UILabel m_lbl_reward_gold;

	// stage battle
	public UILabel m_lbl_stage_num;


	public GameObject m_grp_reward_coin;

	/// <summary>
	/// Gamble and None have no branch in ShowPanel, so showing either one leaves every recorded
	/// panel hidden.
	/// </summary>
	public enum GAME_PANEL_TYPE
	{
		None,

		LobbyHome,

		ReviveChoose,

		StageBattle,
		StageResult,

		Store,

		Setting,
		Hero,
		Gamble,
		Albumn,
		Intro,

		StoryBegin,
		StoryEnd,

		Item,
		StageList,
		VideoAd,

		Craft,
		ActionReward,
		PauseGame,
	}

	/// <summary>
	/// One history entry. act_btn_back is set to null whenever an entry is created here and is not
	/// read in this class.
	/// </summary>
	struct PanelStackParam
	{
		public GAME_PANEL_TYPE panel_type;
		public System.Action act_btn_back;
		
	}
	/// <summary>
	/// The top of this stack is the panel type currently shown.
	/// </summary>
	Stack<PanelStackParam> m_history = new Stack<PanelStackParam>();
	/// <summary>
	/// HideAllPanels deactivates exactly the GameObjects in this list.
	/// </summary>
	public List<GameObject> m_l_panels = new List<GameObject>();	


	#region ENGINE_BASE_EVENT
	private void Awake()
	{
		// Cleared first so the list holds only what this Awake registers.
		m_l_panels.Clear();

		// Only a field still null is looked up and added to m_l_panels; a panel set in the
		// Inspector is not added, so HideAllPanels does not deactivate it.
		if( m_pnl_lobby_home == null )
			m_pnl_lobby_home = RegisterPanel( "pnl_lobby_home" );

		if( m_pnl_lobby_common_right_top == null )
			m_pnl_lobby_common_right_top = RegisterPanel( "pnl_lobby_common_right_top" );

		if( m_pnl_lobby_common_left_top == null )
			m_pnl_lobby_common_left_top = RegisterPanel( "pnl_lobby_common_left_top" );

		if( m_pnl_common_left_middle == null )
			m_pnl_common_left_middle = RegisterPanel( "pnl_common_left_middle" );

		if( m_pnl_common_right_middle == null )
			m_pnl_common_right_middle = RegisterPanel( "pnl_common_right_middle" );

		if( m_pnl_common_center_bottom == null )
			m_pnl_common_center_bottom = RegisterPanel( "pnl_common_center_bottom" );

		if( m_pnl_revive_choose == null )
			m_pnl_revive_choose = RegisterPanel( "pnl_revive_choose" );


		if( m_pnl_stage_battle == null )
			m_pnl_stage_battle = RegisterPanel( "pnl_stage_battle" );

		if( m_pnl_stage_result == null )
			m_pnl_stage_result = RegisterPanel( "pnl_stage_result" );

		if( m_pnl_store == null )
			m_pnl_store = RegisterPanel( "pnl_store" );

		if( m_pnl_setting == null )
			m_pnl_setting = RegisterPanel( "pnl_setting" );

		if( m_pnl_hero == null )
			m_pnl_hero = RegisterPanel( "pnl_hero" );

		if( m_pnl_albumn == null )
			m_pnl_albumn = RegisterPanel( "pnl_albumn" );

		if( m_pnl_item == null )
			m_pnl_item = RegisterPanel( "pnl_item" );

		if( m_pnl_intro == null )
			m_pnl_intro = RegisterPanel( "pnl_intro" );

		if( m_pnl_story_end == null )
			m_pnl_story_end = RegisterPanel( "pnl_story_end" );

		if( m_pnl_story_begin == null )
			m_pnl_story_begin = RegisterPanel( "pnl_story_begin" );

		if( m_pnl_stage_list == null )
			m_pnl_stage_list = RegisterPanel( "pnl_stage_list" );

		if( m_pnl_video_ad == null )
			m_pnl_video_ad = RegisterPanel( "pnl_video_ad" );

		if( m_pnl_craft == null )
			m_pnl_craft = RegisterPanel( "pnl_craft" );

		if( m_pnl_action_reward == null )
			m_pnl_action_reward = RegisterPanel( "pnl_action_reward" );

		if( m_pnl_pause_game == null )
			m_pnl_pause_game = RegisterPanel( "pnl_pause_game" );

	}

	private void Update()
	{
		// On Android, Unity maps the hardware back key to Escape. Confirming calls
		// Application.Quit, and declining does nothing.
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			SingleTon<PopupDlgMgr>.inst.ShowYesNoDlg( SingleTon<LocaleMgr>.inst.Get("DoYouWantToQuitGame?"), Application.Quit, null );
		}
	}


	private GameObject RegisterPanel( string pnl_name)
	{
		GameObject go = TransformEx.FindRecursively( transform, pnl_name ).gameObject;
		m_l_panels.Add( go );
		return go;
	}

	#endregion

	#region GUI INTERFACE
	/// <summary>
	/// Fades the alpha of GuiMgr's own GameObject to f_to over duration seconds.
	/// </summary>
	public void BeginTweenAlpha( float f_to, float duration)
	{
		TweenAlpha ta = TweenAlpha.Begin( gameObject, duration, f_to );
		ta.method = UITweener.Method.EaseInOut;		
	}

	public void ShowModalLoadingScreen(EventDelegate.Callback cb_on_complete = null)
	{
		// Fades the black screen from 0 to 1 over 0.3 seconds. A given callback replaces any
		// existing onFinished listeners and is added as one-shot, so it fires once.
		TweenAlpha ta = TweenAlpha.Begin( m_modal_black_screen, 0.3f, 1f );
		ta.from = 0;
		ta.method = UITweener.Method.EaseInOut;
		if( cb_on_complete != null)
		{
			ta.onFinished.Clear();
			EventDelegate.Add( ta.onFinished, cb_on_complete, true );
		}
	}

	public void HideModalLoadingScreen(EventDelegate.Callback cb_on_complete = null)
	{
		// The texture alpha is forced to 1 so the fade-out always starts from fully black, even if
		// no fade-in ran.
		UITexture utex = m_modal_black_screen.GetComponent<UITexture>();
		utex.alpha = 1;
		TweenAlpha ta = TweenAlpha.Begin( m_modal_black_screen, 0.3f, 0f );
		ta.from = 1;
		ta.method = UITweener.Method.EaseInOut;
		if( cb_on_complete!= null)
		{			
			ta.onFinished.Clear();
			EventDelegate.Add( ta.onFinished, cb_on_complete, true );
		}
	}
		

	void ShowPanel(GAME_PANEL_TYPE gpt)
	{
		// Everything recorded is hidden first, so only the panels for gpt stay active. For
		// example, LobbyHome turns on six panels, while StageResult turns on one.
		HideAllPanels();

		if( gpt == GAME_PANEL_TYPE.LobbyHome )
		{
			m_pnl_lobby_common_left_top.SetActive( true );
			m_pnl_lobby_common_right_top.SetActive( true );
			m_pnl_common_center_bottom.SetActive( true );
			m_pnl_common_left_middle.SetActive( true );
			m_pnl_common_right_middle.SetActive( true );
			m_pnl_lobby_home.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.ReviveChoose)
		{
			m_pnl_lobby_common_left_top.SetActive( true );
			m_pnl_common_center_bottom.SetActive( true );
			m_pnl_revive_choose.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.StageBattle)
		{
			m_pnl_lobby_common_left_top.SetActive( true );
			m_pnl_common_center_bottom.SetActive( true );
			m_pnl_stage_battle.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.StageResult)
		{
			m_pnl_stage_result.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.Store)
		{
			m_pnl_lobby_common_left_top.SetActive( true );
			m_pnl_common_center_bottom.SetActive( true );			
			m_pnl_store.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.Setting)
		{
			m_pnl_setting.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.Hero)
		{
			m_pnl_lobby_common_left_top.SetActive( true );
			m_pnl_hero.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.Albumn)
		{
			m_pnl_lobby_common_left_top.SetActive( true );
			m_pnl_albumn.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.Item)
		{
			m_pnl_lobby_common_left_top.SetActive( true );
			m_pnl_common_center_bottom.SetActive( true );
			m_pnl_item.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.Intro)
		{
			m_pnl_intro.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.StoryBegin)
		{
			m_pnl_story_begin.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.StoryEnd)
		{
			m_pnl_story_end.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.StageList)
		{
			m_pnl_lobby_common_left_top.SetActive( true );
			m_pnl_common_center_bottom.SetActive( true );
			m_pnl_stage_list.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.VideoAd)
		{
			m_pnl_video_ad.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.Craft)
		{
			m_pnl_lobby_common_left_top.SetActive( true );
			m_pnl_craft.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.ActionReward)
		{
			m_pnl_action_reward.SetActive( true );
		}
		else if( gpt == GAME_PANEL_TYPE.PauseGame)
		{
			m_pnl_pause_game.SetActive( true );
		}
	}

	public void HideAllPanels()
	{
		foreach( GameObject go in m_l_panels)
		{
			go.SetActive( false );
		}
	}

	void ShowLastPanel()
	{		
		// Stack.Peek throws on an empty stack. Callers push an entry or check Count before this
		// runs.
		PanelStackParam item = m_history.Peek();
		ShowPanel( item.panel_type );
	}

	public GAME_PANEL_TYPE PeekPrevPanel()
	{		
		GAME_PANEL_TYPE type = GAME_PANEL_TYPE.None;
		if( m_history.Count > 1)
		{
			// ToArray lists the stack top first, so index 1 is the entry below the current one.
			// After pushing LobbyHome and then Store, this returns LobbyHome; with fewer than two
			// entries it returns None.
			type = m_history.ToArray()[ 1 ].panel_type;
		}
		return type;
	}

	public void PushPanel( GAME_PANEL_TYPE gpt)
	{
		PanelStackParam ps;
		ps = new PanelStackParam();
		ps.panel_type = gpt;
		ps.act_btn_back = null;		
		m_history.Push( ps );	

		// Shows the entry that was just pushed, so the previous panel stays in history for
		// OnBtnBack.
		ShowLastPanel();
	}

	void PopPanel()
	{
		// The Count check makes a pop on an empty stack do nothing. When the stack ends up empty,
		// LobbyHome is shown without being pushed, so history stays empty.
		if( m_history.Count > 0)
			m_history.Pop();
		if( m_history.Count > 0)
			ShowLastPanel();
		else
			ShowPanel( GAME_PANEL_TYPE.LobbyHome	);
	}

	public void GotoPanel( GAME_PANEL_TYPE gpt)
	{
		// Clearing history first means a later OnBtnBack pops this single entry and falls back to
		// LobbyHome.
		m_history.Clear();

		PanelStackParam ps;
		ps = new PanelStackParam();
		ps.panel_type = gpt;
		ps.act_btn_back = null;		
		m_history.Push( ps );	
		ShowLastPanel();
	}

	public void OnBtnBack()
	{
		// This check runs before PopPanel, so the top entry is still the panel being left. Leaving
		// Store or Item during a stage restarts all field character FSMs.
		if( SingleTon<GameStateMgr>.inst.CurState == GAME_STATE_TYPE.StageState
			&& m_history.Count > 0 
			)
		{
			if( m_history.Peek().panel_type == GAME_PANEL_TYPE.Store
				|| m_history.Peek().panel_type == GAME_PANEL_TYPE.Item
			)
			{
				SingleTon<FieldCharacterMgr>.inst.StartAllFSM();
			}
		}
		PopPanel();
	}

	public void SetRewardGold( long n)
	{
		// "{0:n0}" adds group separators, so 12345 shows as "12,345". The coin group always
		// punches, but the sound plays only for a nonzero amount.
		m_lbl_reward_gold.text = string.Format( "{0:n0}", n );
		iTween.PunchScale( m_grp_reward_coin, new Vector3( 0.2f, 0.2f, 0f ), 0.2f );
		if( n != 0)
			SingleTon<SoundMgr>.inst.PlaySound( "snd_efx_cash_register" );
	}

	public void SetStageNum( int n)
	{
		m_lbl_stage_num.text = n.ToString();
	}

	public void UpdateItemCnt( ITEM_ID item_id, int n_cnt)
	{		
		// Diamond and bluestar counts show as plain numbers and gold uses group separators.
		// Consume items go to the bottom panel's button, and any other item type changes nothing.
		if( item_id == ITEM_ID.Wealth_Diamond)
		{
			PunchScaleGameObject( n_cnt, m_lbl_user_diamond.transform.parent );
			m_lbl_user_diamond.text = n_cnt.ToString();
		}
		else if( item_id == ITEM_ID.Wealth_Bluestar)
		{
			PunchScaleGameObject( n_cnt, m_lbl_user_bluestar.transform.parent );
			m_lbl_user_bluestar.text = n_cnt.ToString();
		}
		else if( item_id == ITEM_ID.Wealth_Gold)
		{
			PunchScaleGameObject( n_cnt, m_lbl_user_gold.transform.parent );
			m_lbl_user_gold.text = string.Format( "{0:n0}", n_cnt );
		}
		else if( SingleTon<DbMgr>.inst.GetItemType( item_id ) == ITEM_TYPE.Consume )
		{			
			UpdateItemConsumeBtn( item_id, n_cnt );
		}
	}

	public void RefreshItemConsumeBtns()
	{
		CommonCenterBottomPanel cbp = m_pnl_common_center_bottom.GetComponent<CommonCenterBottomPanel>();
		cbp.RefreshConsumeItemBtns();
	}

	public void UpdateItemPanelWearBtns()
	{
		ItemPanel ip = m_pnl_item.GetComponent<ItemPanel>();
		ip.UpdateOwnItemWearBtns();
	}

	void UpdateItemConsumeBtn( ITEM_ID item_id, int n_cnt)
	{
		CommonCenterBottomPanel cbp = m_pnl_common_center_bottom.GetComponent<CommonCenterBottomPanel>();
		cbp.UpdateConsumeItemBtn( item_id, n_cnt );
		// The button count is updated first, then the bottom panel's wear-on handler runs for the
		// same item.
		cbp.OnBtnConsumeItemWearOn( item_id );
	}

	void PunchScaleGameObject(int n, Transform tf)
	{
		// Zero or negative counts update without the punch and sound.
		if( n > 0 )
		{
			iTween.PunchScale( tf.gameObject, new Vector3( 1f, 1f, 1f ), 0.2f );
			SingleTon<SoundMgr>.inst.PlaySound( "snd_gui_balloon" );
		}
	}

	public void DumpStack()
	{
		foreach( PanelStackParam item in m_history)
		{
			Debug.Log( "GuiMgr::DumpStack, type: " + item.panel_type.ToString() );
		}
	}

	public Vector3 GetItemBarPosition( ITEM_ID item_id)
	{
		// Stays Vector3.zero for an item that matches none of the branches below.
		Vector3 target = Vector3.zero;
		if( item_id == ITEM_ID.Wealth_Diamond)
		{
			target = m_lbl_user_diamond.transform.position;
		}
		else if( item_id == ITEM_ID.Wealth_Bluestar)
		{
			target = m_lbl_user_bluestar.transform.position;
		}
		else if( item_id == ITEM_ID.Wealth_Gold)
		{
			target = m_lbl_user_gold.transform.position;
		}
		else if( SingleTon<DbMgr>.inst.GetItemType( item_id ) == ITEM_TYPE.Consume )
		{			
			CommonCenterBottomPanel cbp = m_pnl_common_center_bottom.GetComponent<CommonCenterBottomPanel>();
			target = cbp.GetConsumeItemBtnPos( item_id );
		}
		return target;
	}

	public void SetStorePanelFirstTab( STORE_PANEL_TAB spt)
	{
		StorePanel sp = m_pnl_store.gameObject.GetComponent<StorePanel>();
		sp.SetFirstTab( spt );
	}

	public void SetItemPanelFirstTab( ITEM_PANEL_TAB ipt)
	{
		ItemPanel ip = m_pnl_item.gameObject.GetComponent<ItemPanel>();
		ip.SetFirstTab( ipt );
	}

	public void RefreshItemPanelGrid( ITEM_PANEL_TAB ipt)
	{
		ItemPanel ip = m_pnl_item.gameObject.GetComponent<ItemPanel>();
		ip.RefreshGrid( ipt );
	}
	
	public void SetBommonPanelFirstTab( BOTTOM_PANEL_TAB bpt)
	{
		CommonCenterBottomPanel ccp;
		ccp = m_pnl_common_center_bottom.GetComponent<CommonCenterBottomPanel>();
		ccp.SetFocusTab( bpt );
	}

	#endregion

	public void UpdateRarityStars( GameObject go_rarity_bar, int n_rarity)
	{		
		HideAllStars( go_rarity_bar, n_rarity );
		ShowStars( go_rarity_bar, n_rarity );
	}

	void HideAllStars( GameObject go_rarity_bar, int n_rarity)
	{
		// All eight children spr_rarity_0 to spr_rarity_7 get the star sprite for this rarity and
		// are hidden. ShowStars then turns on the first n_rarity of them.
		for( int i = 0; i < 8; i++)
		{
			GameObject go_star = go_rarity_bar.transform.FindChild( "spr_rarity_" + i ).gameObject;
			UISprite uspr = go_star.GetComponent<UISprite>();
			uspr.spriteName = SingleTon<DbMgr>.inst.GetIconStarSpriteName( n_rarity );
			go_star.SetActive( false );
		}
	}

	void ShowStars( GameObject go_rarity_bar, int n_rarity)
	{
		// For rarity 3, spr_rarity_0 to spr_rarity_2 are shown. The null check skips child names
		// that do not exist, so a rarity above 8 shows the eight stars.
		for( int i = 0; i < n_rarity; i++)
		{
			Transform tf = go_rarity_bar.transform.FindChild( "spr_rarity_" + i );
			if( tf != null)
			{
				GameObject go_star = tf.gameObject;
				go_star.SetActive( true );
			}
		}
	}

	public void UpdateStoreOwnValue()
	{
		StorePanel sp = m_pnl_store.gameObject.GetComponent<StorePanel>();
		sp.UpdateShopItemOwnItemValue();
	}
	
	IEnumerator CoUpdateAndNoticeReward( ITEM_ID item_id, int n_item_value)
	{		
		// The one-second wait runs before anything is credited.
		yield return new WaitForSeconds( 1 );

		// AddOwnClassItemValue returns the new total, and that total is passed on so the matching
		// label or button shows it.
		SingleTon<GuiMgr>.inst.UpdateItemCnt( item_id, SingleTon<GlobalApp>.inst.AddOwnClassItemValue( item_id, n_item_value) );				

		// For items other than the three wealth kinds, the diamond text is used without
		// formatting.
		string msg = SingleTon<LocaleMgr>.inst.Get("REWARDED_WITH_DIAMOND");
		if( item_id == ITEM_ID.Wealth_Diamond )
			msg = string.Format( SingleTon<LocaleMgr>.inst.Get("REWARDED_WITH_DIAMOND"), n_item_value);
		else if( item_id == ITEM_ID.Wealth_Bluestar )
			msg = string.Format( SingleTon<LocaleMgr>.inst.Get("REWARDED_WITH_BLUESTAR"), n_item_value);
		else if( item_id == ITEM_ID.Wealth_Gold )
			msg = string.Format( SingleTon<LocaleMgr>.inst.Get("REWARDED_WITH_GOLD"), n_item_value);

		SingleTon<NoticeMgr>.inst.Notice( msg );				
	}

	public void UpdateAndNoticeReward( ITEM_ID item_id, int n_item_value)
	{		
		// The coroutine runs on GuiMgr, so it keeps going when the caller's panel is deactivated
		// by a panel change.
		StartCoroutine( CoUpdateAndNoticeReward( item_id, n_item_value) );
	}

	public void UpdateLeaderboardAndAchievementBtn( bool b_connected)
	{
		IntroPanel ip = m_pnl_intro.gameObject.GetComponent<IntroPanel>();
		// Both buttons are found by child name under the intro panel's centre button group.
		GameObject b_leaderboard = ip.m_grp_center_middle_buttons.transform.FindChild( "btn_leader_board" ).gameObject;
		GameObject b_achievement = ip.m_grp_center_middle_buttons.transform.FindChild( "btn_achievements" ).gameObject;

		UIButton ub_lead = b_leaderboard.GetComponent<UIButton>();
		UIButton ub_achi = b_achievement.GetComponent<UIButton>();

		if( b_connected )
		{
			ub_lead.isEnabled = true;
			ub_achi.isEnabled = true;
		}
		else
		{
			ub_lead.isEnabled = false;
			ub_achi.isEnabled = false;
		}
	}

	public void UpdatePauseGameBtn( bool b)
	{
		StageBattlePanel sbp = m_pnl_stage_battle.GetComponent<StageBattlePanel>();
		sbp.UpdatePauseGameBtn( b );
	}

	/// <summary>
	/// Must be called before ActionReward is shown, because ActionRewardPanel reads m_artype in
	/// OnEnable when ShowPanel activates it.
	/// </summary>
	public void UpdateActionRewardType( ActionRewardType art)
	{
		ActionRewardPanel arp = m_pnl_action_reward.GetComponent<ActionRewardPanel>();
		arp.m_artype = art;
	}
}
