/*
 * Boots the game from its first scene. In app mode it picks a language, chooses the prologue or
 * the intro state by whether the prologue was seen, and then loads the lobby level. In tool mode
 * it only loads that level, with no locale or state change.
 */
using UnityEngine;

public class EntryPoint : MonoBehaviour {
	void Awake () {
    }

    void Start()
    {
        if (GlobalApp.inst.m_app_mode == GlobalApp.APP_MODE.APP)
        {
            SetLocale();
        }

        string next_level_name = SingleTon<DbMgr>.inst.GetLobbyLevelName();

        if (GlobalApp.inst.m_app_mode == GlobalApp.APP_MODE.APP)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // Both platform branches run the same steps: a first run goes to the prologue,
                // later runs forward to the intro state, and the lobby level is loaded only after
                // the state is set.
                if (!GlobalApp.inst.seenPrologueFirstPlay)
                {
                    GameStateMgr.inst.GotoPrologueState();
                }
                else
                {
                    GameStateMgr.inst.ForwardState(GAME_STATE_TYPE.IntroState, false);
                }

                Application.LoadLevel(next_level_name);
            }
            else
            {
                if (!GlobalApp.inst.seenPrologueFirstPlay)
                {
                    GameStateMgr.inst.GotoPrologueState();
                }
                else
                {
                    GameStateMgr.inst.ForwardState(GAME_STATE_TYPE.IntroState, false);
                }

                Application.LoadLevel(next_level_name);
            }
        }
        else if (GlobalApp.inst.m_app_mode == GlobalApp.APP_MODE.TOOL)
        {
            Application.LoadLevel(next_level_name);
        }
    }

    private void SetLocale()
    {
        // eng, kor, chn, jpn.
        string lang = "eng";
        // Any system language other than Korean, Chinese or Japanese falls back to English.
        SystemLanguage lang_code = Application.systemLanguage;

        if (lang_code == SystemLanguage.Korean)
        {
            lang = "kor";
        }
        else if (lang_code == SystemLanguage.Chinese)
        {
            lang = "chn";
        }
        else if (lang_code == SystemLanguage.Japanese)
        {
            lang = "jpn";
        }

        // The table items come from a component on the DbMgr object and are loaded before
        // SetLanguage chooses among them.
        LocalizationDataTable ldt = SingleTon<DbMgr>.inst.gameObject.GetComponent<LocalizationDataTable>();
        SingleTon<LocaleMgr>.inst.Load(ldt.items);
        SingleTon<LocaleMgr>.inst.SetLanguage(lang);
    }
}
