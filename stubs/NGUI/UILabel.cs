// Stand-in for NGUI 3.x: UILabel (text kept as state), written for this project.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] protected string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}
