using UnityEngine;

/// <summary>
/// Opens message dialogs from the "dlg_popup" prefab: a lbl_msg label and the buttons btn_dlg_yes,
/// btn_dlg_no, btn_dlg_ok and btn_dlg_store, of which only the ones a dialog needs are shown. A
/// button closes its dialog and then runs its callback.
/// </summary>
public class PopupDlgMgr : SingleTon<PopupDlgMgr>
{
	const string DLG_PREFAB_NAME = "dlg_popup";

	public void ShowYesNoDlg(string msg, EventDelegate.Callback cb_yes, EventDelegate.Callback cb_no = null)
	{
		GameObject dlg = OpenDlg(msg);
		SetBtn(dlg, "btn_dlg_yes", cb_yes);
		SetBtn(dlg, "btn_dlg_no", cb_no);
	}

	public void ShowOkDlg(string msg, EventDelegate.Callback cb_ok = null)
	{
		GameObject dlg = OpenDlg(msg);
		SetBtn(dlg, "btn_dlg_ok", cb_ok);
	}

	/// <summary>
	/// The store button runs cb_store first, which callers use to pick the store's first tab,
	/// and then opens the store over the current panel, so back returns to it.
	/// </summary>
	public void ShowStoreNoDlg(string msg, EventDelegate.Callback cb_store)
	{
		GameObject dlg = OpenDlg(msg);
		SetBtn(dlg, "btn_dlg_store", delegate()
		{
			if (cb_store != null)
				cb_store();
			SingleTon<GuiMgr>.inst.PushPanel(GuiMgr.GAME_PANEL_TYPE.Store);
		});
		SetBtn(dlg, "btn_dlg_no", null);
	}

	GameObject OpenDlg(string msg)
	{
		GameObject dlg = SingleTon<GameObjectPoolMgr>.inst.Create(DLG_PREFAB_NAME, Vector3.zero, Quaternion.identity, transform);
		dlg.transform.FindChild("lbl_msg").GetComponent<UILabel>().text = msg;
		foreach (Transform child in dlg.transform)
		{
			if (child.name.StartsWith("btn_dlg_"))
				child.gameObject.SetActive(false);
		}

		SingleTon<SoundMgr>.inst.PlaySound("snd_efx_widget_appear");
		return dlg;
	}

	void SetBtn(GameObject dlg, string btn_name, EventDelegate.Callback cb)
	{
		GameObject go_btn = dlg.transform.FindChild(btn_name).gameObject;
		go_btn.SetActive(true);
		EventDelegate.Set(go_btn.GetComponent<UIButton>().onClick, delegate()
		{
			CloseDlg(dlg);
			if (cb != null)
				cb();
		});
	}

	void CloseDlg(GameObject dlg)
	{
		// Hidden at once, because the destroy itself waits for the end of the frame.
		dlg.SetActive(false);
		SingleTon<GameObjectPoolMgr>.inst.Destroy(dlg);
	}
}
