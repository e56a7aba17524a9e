/*
 * Acts as a lock overlay: while locked, its button is disabled and it is shown, and unlocking
 * reverses both.
 */
using UnityEngine;

public class UILockBtn : MonoBehaviour
{
    public UIButton m_button;

    void Awake()
    {
        if (m_button == null)
        {
            Debug.LogError("Invalid m_button");
        }
    }

    public void Lock()
    {
        m_button.isEnabled = false;
        gameObject.SetActive(true);
    }

    public void UnLock()
    {
        m_button.isEnabled = true;
        gameObject.SetActive(false);
    }
}
