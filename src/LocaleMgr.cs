/*
 * Holds localized strings keyed by ID and returns the text for the current language. Load replaces
 * the whole table. Get falls back to English for eng or any unmatched language, and returns the
 * key itself when it is unknown.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocaleMgr : SingleTon<LocaleMgr>
{
    public enum LANG
    {
        eng,
        kor,
        chn,
        jpn,
        twn
    }

    public LANG m_lang = LANG.eng;

    Dictionary<string, LocalizationDataRow> m_d_locales = new Dictionary<string, LocalizationDataRow>();

    public void Init()
    {
        m_d_locales.Clear();
    }

    public void Load(List<LocalizationDataRow> l)
    {
        Init();

        for (int i = 0; i < l.Count; i++)
        {
            LocalizationDataRow row = l[i];
            // Dictionary.Add throws on a duplicate str_id, so each ID must appear only once in the
            // list.
            m_d_locales.Add(row.str_id, row);
        }
    }

    public void SetLanguage(string str_lang)
    {
        // Enum.Parse is case-sensitive and throws on names outside LANG, such as "Kor".
        m_lang = (LANG)System.Enum.Parse(typeof(LANG), str_lang);
    }

    public string Get(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            Debug.Log("LocaleMgr::Get, key is empty.");
            return string.Empty;
        }

        LocalizationDataRow ldr = null;
        m_d_locales.TryGetValue(key, out ldr);

        if (ldr == null)
        {
            Debug.Log("Invalid locale key.");
            // Returning the key lets a missing entry still show as readable text.
            return key;
        }

        string value = ldr.eng;

        if (m_lang == LANG.kor)
            value = ldr.kor;
        else if (m_lang == LANG.chn)
            value = ldr.chn;
        else if (m_lang == LANG.jpn)
            value = ldr.jpn;
        else if (m_lang == LANG.twn)
            value = ldr.twn;

        // Turns the two-character sequence backslash-n stored in the data into a real line break.
        return value.Replace("\\n", "\n");
    }
}
