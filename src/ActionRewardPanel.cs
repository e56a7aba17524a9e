/*
 * Slides this reward panel in from the left each time it is enabled, then shows the reward item
 * and a message chosen by m_artype. OnEnable runs three steps in order: the entry animation, the
 * item setup and the message text. The item is read from the database, and the message comes from
 * a locale key. OnBtnRate opens the matching external page, returns to the lobby and records a
 * per-type flag in GlobalApp. For Facebook and Twitter, that flag lets the reward go through
 * GuiMgr.UpdateAndNoticeReward only once.
 */
using UnityEngine;

public enum ActionRewardType
{
	Review,
	FacebookLike,
	TwitterFollow,

	Last,
}

public class ActionRewardPanel : PanelBase
{
	/// <summary>
	/// OnEnable reads this value, so it has to be set before the panel is activated;
	/// GuiMgr.UpdateActionRewardType sets it.
	/// </summary>
	public ActionRewardType m_artype;

	public UILabel m_lbl_msg;
	public UITexture m_tex_stripe;
	public GameObject m_grp_buttons;

	public UISprite m_spr_item_icon;
	public UILabel m_lbl_item_value;

	public ITEM_ID m_item_id;
	public int m_item_value;

	void OnEnable () 
	{
		StartBeginDirect();
		UpdateItem();
		UpdateMsg();
	}

	void StartBeginDirect()
	{
		// MoveFrom and ScaleFrom tween from the given value back to the current transform, so
		// position and scale are reset first to make them the end state.
		gameObject.transform.localPosition = Vector3.zero;
		m_grp_buttons.transform.localScale = new Vector3(1f, 1f, 1);
		m_tex_stripe.width = Screen.width;

		// 시작
		iTween.MoveFrom( gameObject, iTween.Hash( "time", 0.3f, "easeType", "easeOutQuad","islocal",true, "position", new Vector3( -Screen.width, 0, 0) ) );
		// A delay of 0.3 seconds equals the slide time, so the buttons pop in just after the panel
		// stops moving.
		iTween.ScaleFrom( m_grp_buttons, iTween.Hash( "delay", 0.3f, "time", 0.1f, "easeType", "spring", "scale", new Vector3(0f,0f,0f) ) );		
		SingleTon<SoundMgr>.inst.PlaySound( "snd_efx_button_appear", 0.3f);
	}

	void UpdateItem()
	{
		// The item is fixed to Wealth_Bluestar whatever the type; only its amount comes from the
		// database.
		m_item_id = ITEM_ID.Wealth_Bluestar;
		m_item_value = SingleTon<DbMgr>.inst.GetActionRewardItemValue( m_item_id );
		
		m_spr_item_icon.spriteName = "icon_item_" + m_item_id.ToString().ToLower();
		// "#,##0" groups digits: 1500 shows as "1,500".
		m_lbl_item_value.text = m_item_value.ToString("#,##0");

		// review
		if( m_artype == ActionRewardType.Review )
		{
			// A review carries no reward, so the icon and amount are hidden for it.
			m_spr_item_icon.gameObject.SetActive( false );
			m_lbl_item_value.gameObject.SetActive( false );
		}
		else
		{
			m_spr_item_icon.gameObject.SetActive( true );
			m_lbl_item_value.gameObject.SetActive( true );
		}
	}

	void UpdateMsg()
	{
		// review
		if( m_artype == ActionRewardType.Review )
		{
			// Each type maps to its own locale key; for Last no branch matches and the label keeps
			// its previous text.
			m_lbl_msg.text = SingleTon<LocaleMgr>.inst.Get( "REVIEW_REWARD_NOTICE" );
		}
		else if( m_artype == ActionRewardType.FacebookLike )
		{
			m_lbl_msg.text = SingleTon<LocaleMgr>.inst.Get( "FACEBOOK_LIKE_REWARD_NOTICE" );
		}
		else if( m_artype == ActionRewardType.TwitterFollow )
		{
			m_lbl_msg.text = SingleTon<LocaleMgr>.inst.Get( "TWITTER_FOLLOW_REWARD_NOTICE" );
		}
	}

	public void OnBtnRate()
	{
		// review
		if( m_artype == ActionRewardType.Review )
		{
			// A review only sets its flag and opens the page; no reward is credited. The Facebook
			// and Twitter branches credit m_item_value once, after a one-second delay.
			SingleTon<PlatformMgr>.inst.GotoRatePage();
			SingleTon<GlobalApp>.inst.rewardedFirstRate = true;
			SingleTon<GuiMgr>.inst.GotoPanel( GuiMgr.GAME_PANEL_TYPE.LobbyHome );
		}
		else if( m_artype == ActionRewardType.FacebookLike )
		{
			SingleTon<PlatformMgr>.inst.GotoFacebookLikePage();
			SingleTon<GuiMgr>.inst.GotoPanel( GuiMgr.GAME_PANEL_TYPE.LobbyHome );
			// The flag is checked before it is set, so a second press opens the page again but
			// credits nothing.
			if( !SingleTon<GlobalApp>.inst.rewardedFacebookLike )
				SingleTon<GuiMgr>.inst.UpdateAndNoticeReward( m_item_id, m_item_value);
			SingleTon<GlobalApp>.inst.rewardedFacebookLike = true;
		}
		else if( m_artype == ActionRewardType.TwitterFollow )
		{
			SingleTon<PlatformMgr>.inst.GotoTwitterFollow();
			SingleTon<GuiMgr>.inst.GotoPanel( GuiMgr.GAME_PANEL_TYPE.LobbyHome );
			if( !SingleTon<GlobalApp>.inst.rewardedTwitterFollow )
				SingleTon<GuiMgr>.inst.UpdateAndNoticeReward( m_item_id, m_item_value);
			SingleTon<GlobalApp>.inst.rewardedTwitterFollow = true;
		}

	}

	public void OnBtnCancel()
	{
		// Cancel changes no reward flag and clears the panel history by going to the lobby.
		SingleTon<GuiMgr>.inst.GotoPanel( GuiMgr.GAME_PANEL_TYPE.LobbyHome );
	}
}
