using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows notices one after another, each for m_f_show_time seconds. A notice is an instance of
/// "notice" (plain), "notice_ribbon" or "notice_get_item", each with a lbl_msg label; the get-item
/// one also has an spr_item_icon sprite.
/// </summary>
public class NoticeMgr : SingleTon<NoticeMgr>
{
	public float m_f_show_time = 2f;

	class NoticeParam
	{
		public string prefab_name;
		public string msg;
		public string icon_name;
		public EventDelegate.Callback cb_on_finished;
	}

	Queue<NoticeParam> m_q_notices = new Queue<NoticeParam>();
	bool m_b_showing = false;

	/// <summary>
	/// f_delay is in seconds before the notice joins the queue.
	/// </summary>
	public void Notice(string msg, float f_delay = 0f)
	{
		Enqueue("notice", msg, null, null, f_delay);
	}

	public void NoticeRibbonLabel(string msg)
	{
		Enqueue("notice_ribbon", msg, null, null, 0f);
	}

	/// <summary>
	/// cb_on_finished runs when this notice goes away.
	/// </summary>
	public void NoticeGetItem(ITEM_ID item_id, int n_level, float f_delay, EventDelegate.Callback cb_on_finished)
	{
		ItemDataRow row = SingleTon<DbMgr>.inst.GetItemDataRow(item_id);
		string msg = SingleTon<LocaleMgr>.inst.Get(row.name) + " Lv." + SingleTon<DbMgr>.inst.GetItemLevelString(n_level);
		Enqueue("notice_get_item", msg, row.icon_name, cb_on_finished, f_delay);
	}

	void Enqueue(string prefab_name, string msg, string icon_name, EventDelegate.Callback cb, float f_delay)
	{
		NoticeParam np = new NoticeParam();
		np.prefab_name = prefab_name;
		np.msg = msg;
		np.icon_name = icon_name;
		np.cb_on_finished = cb;
		StartCoroutine(CoEnqueue(np, f_delay));
	}

	IEnumerator CoEnqueue(NoticeParam np, float f_delay)
	{
		if (f_delay > 0f)
			yield return new WaitForSeconds(f_delay);

		m_q_notices.Enqueue(np);
		if (!m_b_showing)
			StartCoroutine(CoShowNotices());
	}

	IEnumerator CoShowNotices()
	{
		m_b_showing = true;
		while (m_q_notices.Count > 0)
		{
			NoticeParam np = m_q_notices.Dequeue();
			GameObject go = SingleTon<GameObjectPoolMgr>.inst.Create(np.prefab_name, Vector3.zero, Quaternion.identity, transform);
			go.transform.FindChild("lbl_msg").GetComponent<UILabel>().text = np.msg;
			if (np.icon_name != null)
				go.transform.FindChild("spr_item_icon").GetComponent<UISprite>().spriteName = np.icon_name;

			SingleTon<SoundMgr>.inst.PlaySound("snd_gui_balloon");

			yield return new WaitForSeconds(m_f_show_time);

			go.SetActive(false);
			SingleTon<GameObjectPoolMgr>.inst.Destroy(go);
			if (np.cb_on_finished != null)
				np.cb_on_finished();
		}
		m_b_showing = false;
	}
}
