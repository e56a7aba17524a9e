// Stand-in for HUD Text (NGUI add-on): HUDText (floating texts kept as a list with expiry), written for this project.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	public class Entry
	{
		public string text;
		public Color color;
		public float expires;
	}

	// after its stay an entry floats up and fades for this long before it is gone
	public float fadeDuration = 1f;
	List<Entry> mList = new List<Entry>();

	public void Add( object obj, Color c, float stayDuration )
	{
		if ( !enabled ) return;
		mList.Add( new Entry { text = obj != null ? obj.ToString() : "", color = c, expires = Time.realtimeSinceStartup + stayDuration + fadeDuration } );
	}

	public List<Entry> entries { get { Prune(); return new List<Entry>( mList ); } }

	void Prune() { mList.RemoveAll( e => e.expires <= Time.realtimeSinceStartup ); }

	protected virtual void Update() { Prune(); }

	protected virtual void OnDisable() { mList.Clear(); }
}
