// Stand-in for NGUI 3.x: UISprite (sprite name and fill amount kept as state), written for this project.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] protected string mSpriteName = "";
	[SerializeField] protected float mFillAmount = 1f;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01( value ); } }
}
