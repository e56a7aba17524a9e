/*
 * Caches the first direct child named with a "cha_" prefix that has an AlbumnCharacterSystem, and
 * forwards animation requests to it.
 */
using UnityEngine;

public class AlbumnScrollItem : MonoBehaviour {

    public AlbumnCharacterSystem m_acs = null;

    void Start()
    {
        foreach (Transform c in transform)
        {
            if (c.name.StartsWith("cha_"))
            {
                AlbumnCharacterSystem _acs = c.gameObject.GetComponent<AlbumnCharacterSystem>();

                if (_acs != null)
                {
                    m_acs = _acs;
                    break;
                }
            }
        }
    }

    public void DoCharAnimate(ANIM_TYPE an)
    {
        // Does nothing if no such child was found.
        if (m_acs != null)
            m_acs.DoAnimate(an);
    }
}
