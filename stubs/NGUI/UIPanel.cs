// Stand-in for NGUI 3.x: UIPanel (alpha kept as state), written for this project.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] protected float mAlpha = 1f;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01( value ); } }
}
