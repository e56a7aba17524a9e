/*
 * Lets the player pick a language from toggles whose object names are rbtn_ followed by a
 * LocaleMgr language name; a back button returns to settings.
 */
using UnityEngine;
using System.Collections.Generic;

public class SettingLanguagePanel : PanelBase
{
    //============================================
    public List<UIToggle> m_l_rbtns = new List<UIToggle>();

    //============================================
    void OnEnable()
    {
        foreach (UIToggle rb in m_l_rbtns)
        {
            GameObject go = rb.gameObject;
            // Checks the toggle that matches the current language, for example rbtn_kor when
            // m_lang is kor.
            if (SingleTon<LocaleMgr>.inst.m_lang.ToString() == go.name.Substring("rbtn_".Length))
            {
                rb.value = true;
            }
        }
    }

    //============================================
    public void OnBtnLanguage()
    {
        // Only the toggle being switched on applies its language, so a toggle switching off
        // changes nothing.
        if (UIToggle.current.value)
        {
            string s = UIToggle.current.gameObject.name.Substring("rbtn_".Length);
            SingleTon<LocaleMgr>.inst.SetLanguage(s);
        }
    }

    //============================================
    public void OnBtnBack()
    {
        SingleTon<GuiMgr>.inst.GotoPanel(GuiMgr.GAME_PANEL_TYPE.Setting);
    }
}
