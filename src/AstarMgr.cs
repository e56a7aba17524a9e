/*
 * Singleton whose Open and Close do nothing; str_map is ignored.
 */
using UnityEngine;

public class AstarMgr : SingleTon<AstarMgr> {

	public void Open( string str_map ) {

	}
	
	public void Close() {

	}
}
