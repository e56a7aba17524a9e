/*
 * Runs the title screen panel. On each enable it restores and pops in the centre button group,
 * shows the story buttons according to saved progress flags, and applies localized text. Every
 * frame it polls the Google Play connection to swap the login and logout buttons and refresh the
 * leaderboard and achievement buttons, and each GUI pass draws the product name and version.
 * Button handlers move the game to the lobby or story states, open platform services, or reset
 * local data after a yes/no prompt.
 */
using System.Text;
using UnityEngine;

public class IntroPanel : PanelBase
{
	public GameObject m_grp_center_middle_buttons;

	public UIButton m_btn_prologue;

	public UIButton m_btn_epilogue;

	public UILabel m_lbl_title;


	/// <summary>
	/// The scale of the centre button group, captured once in Awake so each enable can restore it.
	/// </summary>
	private Vector3 m_v_buttons_origin_scale = Vector3.zero;

	private void Awake()
	{
		// Read before any tween runs, so it holds the scale set in the scene rather than zero left
		// by StartEndDirect.
		m_v_buttons_origin_scale = m_grp_center_middle_buttons.transform.localScale;
	}

	private void OnEnable()
	{
		StartBeginDirect();
		UpdateStoryBtns();
		UpdateBtnLocale();
		UpdateTitleLocale();
	}

	private void OnGUI()
	{
		var sb = new StringBuilder();
		sb.Append(CurrentBundleVersion.productName);
		sb.Append("-");
		sb.Append(CurrentBundleVersion.bundleVersion);

		// The code suffix is added only when non-empty, so name "Game", version "1.2" and code "5"
		// give "Game-1.2-5", while an empty code gives "Game-1.2".
		if (false == string.IsNullOrEmpty(CurrentBundleVersion.bundleVersionCode))
		{
			sb.Append("-");
			sb.Append(CurrentBundleVersion.bundleVersionCode);
		}

		GUILayout.BeginVertical();
		GUILayout.Label(sb.ToString());
		GUILayout.EndVertical();
	}

	private void Update()
	{
		UpdateSnsBtns(SingleTon<PlatformMgr>.inst.AosIsGPlaySvcConnected());
		SingleTon<GuiMgr>.inst.UpdateLeaderboardAndAchievementBtn(SingleTon<PlatformMgr>.inst.AosIsGPlaySvcConnected());
	}

	private void StartBeginDirect()
	{
		// Reset first because StartEndDirect may have left the group at zero, and ScaleFrom
		// animates from zero up to whatever scale the object has when it starts.
		m_grp_center_middle_buttons.transform.localScale = m_v_buttons_origin_scale;
		iTween.ScaleFrom(
			m_grp_center_middle_buttons,
			iTween.Hash(
				"delay", 0.2f,
				"time", 0.3f,
				"easeType", "spring",
				"scale", new Vector3(0, 0, 0)));
		SingleTon<SoundMgr>.inst.PlaySound("snd_efx_button_appear", 0.2f);
	}

	public void StartEndDirect()
	{
		iTween.ScaleTo(
			m_grp_center_middle_buttons,
			iTween.Hash(
				"time", 0.3f,
				"easeType", "easeOutQuad",
				"scale", new Vector3(0, 0, 0)));
	}

	public void GoPlay()
	{
		SingleTon<GameStateMgr>.inst.ForwardState(GAME_STATE_TYPE.LobbyState, false);
	}

	public void OnBtnPlay()
	{
		// Input is switched off before the loading screen appears, and GoPlay is handed to the
		// loading screen as its callback.
		SingleTon<GlobalApp>.inst.inputEnabled = false;
		SingleTon<GlobalApp>.inst.UpdateLoadData();
		SingleTon<GuiMgr>.inst.ShowModalLoadingScreen(GoPlay);
	}

	public void OnBtnShowLeaderBoard()
	{
		SingleTon<PlatformMgr>.inst.ShowLeaderBoard();

		Debug.Log("OnBtnShowLeaderBoard, try to open leaderboard...");
	}

	public void OnBtnShowAchievements()
	{
		SingleTon<PlatformMgr>.inst.ShowAchievement();

		Debug.Log("OnBtnShowAchievements, try to open achievements...");
	}

	public void OnBtnStoryBegin()
	{
		SingleTon<GameStateMgr>.inst.ForwardState(GAME_STATE_TYPE.StoryBeginState, false);
	}

	public void OnBtnStoryEnd()
	{
		SingleTon<GameStateMgr>.inst.ForwardState(GAME_STATE_TYPE.StoryEndState, false);
	}

	public void OnBtnFacebookLogin()
	{

	}

	public void OnBtnGPlaySvcLogin()
	{
		SingleTon<PlatformMgr>.inst.AosGPlaySvcConnect();
		Debug.Log("OnBtnGPlaySvcLogin, try to connect..., state: " + GooglePlayConnection.state.ToString());
	}

	public void OnBtnGPlaySvcLogout()
	{
		SingleTon<PlatformMgr>.inst.AosGPlaySvcDisconnect();
		Debug.Log("OnBtnGPlaySvcLogin, try to disconnect..., state: " + GooglePlayConnection.state.ToString());
	}

	public void OnBtnTwitterLogin()
	{

	}

	public void OnBtnYesOfInitGameDataDlg()
	{
		// Resets, reloads and writes back local data, then posts a localized notice; the
		// confirmation dialog in OnBtnInitGameData calls this on yes.
		SingleTon<GlobalApp>.inst.InitLocalData();
		SingleTon<GlobalApp>.inst.LoadLocalData();
		SingleTon<GlobalApp>.inst.SaveLocalData();

		SingleTon<NoticeMgr>.inst.Notice(SingleTon<LocaleMgr>.inst.Get("YouHaveInitGameData"), 0f);
	}

	public void OnBtnInitGameData()
	{
		// The second callback is null, so choosing no runs nothing from this panel.
		SingleTon<PopupDlgMgr>.inst.ShowYesNoDlg
		(
			SingleTon<LocaleMgr>.inst.Get("DoYouWantToInitGameData???"),
			OnBtnYesOfInitGameDataDlg,
			null
		);
	}

	private void UpdateStoryBtns()
	{
		// The prologue button appears once seenPrologueFirstPlay is set, and the epilogue button
		// once winLastBossStage is set.
		m_btn_prologue.gameObject.SetActive(SingleTon<GlobalApp>.inst.seenPrologueFirstPlay ? true : false);
		m_btn_epilogue.gameObject.SetActive(SingleTon<GlobalApp>.inst.winLastBossStage ? true : false);
	}

	private void UpdateBtnLocale()
	{
		var ar_s_trans_name_to_fix = new string[]
		{
			"btn_prologue",
			"btn_epilogue",
			"btn_initgame",
		};

		// These are the names of child transforms under the button group whose labels are
		// localized.
		Utility.UpdateBtnLocale(m_grp_center_middle_buttons.transform, ar_s_trans_name_to_fix);
	}

	private void UpdateSnsBtns(bool b_connected)
	{
		// The buttons are swapped only on Android or in the editors, and elsewhere they stay as
		// set in the scene.
		if (Application.platform == RuntimePlatform.Android ||
		   Application.platform == RuntimePlatform.WindowsEditor ||
		   Application.platform == RuntimePlatform.OSXEditor)
		{
			var o_gplaysvc_login = m_grp_center_middle_buttons.transform.FindChild("btn_gplaysvc_login").gameObject;
			var o_gplaysvc_logout = m_grp_center_middle_buttons.transform.FindChild("btn_gplaysvc_logout").gameObject;

			if(b_connected)
			{
				// Each SetActive is guarded by the current state, so this per-frame call changes
				// objects only when the connection state flips.
				if(o_gplaysvc_login.activeInHierarchy)
				{
					o_gplaysvc_login.SetActive(false);
				}

				if(false == o_gplaysvc_logout.activeInHierarchy)
				{
					o_gplaysvc_logout.SetActive(true);
				}
			}
			else
			{
				if(false == o_gplaysvc_login.activeInHierarchy)
				{
					o_gplaysvc_login.SetActive(true);
				}

				if(o_gplaysvc_logout.activeInHierarchy)
				{
					o_gplaysvc_logout.SetActive(false);
				}
			}
		}
	}

	private void UpdateTitleLocale()
	{
		m_lbl_title.text = SingleTon<LocaleMgr>.inst.Get("GAME_TITLE");
	}
}
