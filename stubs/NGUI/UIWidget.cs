// Stand-in for NGUI 3.x: UIWidget (color, alpha, size, depth kept as state), written for this project.
using UnityEngine;

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = Mathf.Clamp01( value ); } }
	public int width { get { return mWidth; } set { mWidth = Mathf.Max( 2, value ); } }

	public virtual void MakePixelPerfect() { }
}
