/*
 * Runs a timed cooldown on the button on the same object. StartCoolDown disables the button and
 * shows a fill sprite, then Update drains the sprite each frame and restores the button once the
 * time runs out.
 */
using UnityEngine;

public class CooldownBtn : MonoBehaviour
{
    public UIButton m_btn_main;
    public UISprite m_spr_cooldown;

    public float m_f_cool_time;
    public float m_f_cool_time_max = 0.5f;

    public bool m_b_ing;

	void Awake()
    {
        m_btn_main = gameObject.GetComponent<UIButton>();
        // A direct child named spr_cooldown must exist. Its sprite stays hidden until a cooldown
        // starts.
        m_spr_cooldown = transform.FindChild("spr_cooldown").gameObject.GetComponent<UISprite>();
        m_spr_cooldown.gameObject.SetActive(false);

        m_f_cool_time = 0f;
	}

    public void StartCoolDown(float f_cool_time_max = 0.5f)
    {
        m_f_cool_time_max = f_cool_time_max;
        m_btn_main.isEnabled = false;
        m_f_cool_time = m_f_cool_time_max;
        m_spr_cooldown.gameObject.SetActive(true);
        m_b_ing = true;
    }

    void Update()
    {
        if (m_b_ing && !m_btn_main.isEnabled && m_f_cool_time > 0f)
        {
            m_f_cool_time -= Time.deltaTime;
            // The fill is the remaining fraction of the cooldown. For example, with a maximum of
            // 0.5 and 0.1 s elapsed, 0.4 remains, so the fill is 0.8.
            float fa = m_f_cool_time / m_f_cool_time_max;
            m_spr_cooldown.fillAmount = fa;
        }

        // 쿨타임 끝나면 원래 상태로 돌아온다. 
        else if (m_b_ing && !m_btn_main.isEnabled && m_f_cool_time <= 0f)
        {
            m_btn_main.isEnabled = true;
            m_spr_cooldown.gameObject.SetActive(false);
            m_f_cool_time = 0f;
            m_b_ing = false;
        }
    }
}
