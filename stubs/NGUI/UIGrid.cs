// Stand-in for NGUI 3.x: UIGrid (parents children and lays them out in cells), written for this project.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted = false;
	public bool hideInactive = true;

	// children in sibling order (by name when sorted), inactive ones left out when hideInactive
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		foreach ( Transform t in transform )
		{
			if ( !hideInactive || t.gameObject.activeSelf ) list.Add( t );
		}
		if ( sorted ) list.Sort( ( a, b ) => string.CompareOrdinal( a.name, b.name ) );
		return list;
	}

	public void AddChild( Transform trans )
	{
		if ( trans == null ) return;
		trans.parent = transform;
		Reposition();
	}

	public void Reposition()
	{
		List<Transform> list = GetChildList();
		for ( int i = 0; i < list.Count; ++i )
		{
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int cell = maxPerLine > 0 ? i % maxPerLine : i;
			float z = list[i].localPosition.z;
			list[i].localPosition = arrangement == Arrangement.Horizontal
				? new Vector3( cellWidth * cell, cellHeight * -line, z )
				: new Vector3( cellWidth * line, cellHeight * -cell, z );
		}
	}
}
