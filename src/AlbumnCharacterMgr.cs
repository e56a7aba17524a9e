/*
 * Tracks album characters: CreateCharacter takes an object from GameObjectPoolMgr at the origin
 * under the given parent, attaches AlbumnCharacterSystem and records it. DestroyCharacter undoes
 * this for one object, and Close returns every recorded object to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlbumnCharacterMgr : SingleTon<AlbumnCharacterMgr> {

	public List< GameObject > 	m_l_actives = new List< GameObject >();

	public GameObject CreateCharacter( string str_prf_name, Transform tf_parent ) {

		GameObject go_char = GameObjectPoolMgr.inst.Create( str_prf_name, Vector3.zero, Quaternion.identity, tf_parent, true );

		go_char.SafeAddComponent< AlbumnCharacterSystem >();
		m_l_actives.Add( go_char );
		return go_char;
	}

	public void DestroyCharacter( GameObject go_char ) {
		
		go_char.RemoveComponent< AlbumnCharacterSystem >();

		m_l_actives.Remove( go_char );

		GameObjectPoolMgr.inst.Destroy( go_char, 0f );
	}

	public void Close() {

		// Clearing after the loop rather than removing inside it keeps the foreach valid, since
		// changing a List during enumeration throws.
		foreach ( var it in m_l_actives ) {

			GameObjectPoolMgr.inst.Destroy( it, 0f );
		}
		m_l_actives.Clear();

	}
}
