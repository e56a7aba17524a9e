/*
 * Drives the credits panel. Its buttons open the studio's social pages and homepage in the
 * browser, with the homepage address chosen by the current language. Each enable relocalizes the
 * credits dialog's captions and content text.
 */
using UnityEngine;

public class SettingCreditsPanel : PanelBase
{
    //====================================================
    public GameObject m_dlg_credits;
    public UILabel m_lbl_credits_content;

    //====================================================
    void OnEnable()
    {
        UpdateBtnLocale();
    }

    //======================================
    public void OnBtnGotoTwitter()
    {
        Application.OpenURL("https://twitter.com/examplestudio");
    }

    //======================================
    public void OnBtnGotoFacebook()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    //======================================
    public void OnBtnGotoHomepage()
    {
        // Korean opens one homepage address, and every other language opens the other.
        if (SingleTon<LocaleMgr>.inst.m_lang == LocaleMgr.LANG.kor)
        {
            Application.OpenURL("https://sites.google.com/site/examplestudio/");
        }
        else
        {
            Application.OpenURL("https://sites.google.com/site/examplestudioeng/");
        }
    }

    //============================================
    private void UpdateBtnLocale()
    {
        string[] ary_name = new string[2] { "spr_credits", "btn_homepage" };

        // Captions are looked up by child name under the credits dialog, not under the panel root.
        Utility.UpdateBtnLocale(m_dlg_credits.transform, ary_name);

        m_lbl_credits_content.text = SingleTon<LocaleMgr>.inst.Get("CreditsContent");
    }
}
