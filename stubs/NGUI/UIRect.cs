// Stand-in for NGUI 3.x: UIRect (the common base of widgets and panels: alpha), written for this project.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	// alpha times the alpha of the widgets and panels above it, as it would be drawn
	public float finalAlpha
	{
		get
		{
			Transform p = transform.parent;
			UIRect r = p != null ? NGUITools.FindInParents<UIRect>( p ) : null;
			return r != null ? alpha * r.finalAlpha : alpha;
		}
	}
}
