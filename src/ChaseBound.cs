/*
 * Trigger sphere that gathers characters near a source character whose FieldCharacterSystem side
 * differs from the source's, and picks a chase target. GetTarget keeps the current target while it
 * is alive and otherwise takes the first live candidate. Clearing the target also sets
 * go_chase_target to null on the source's FSM blackboard.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChaseBound : MonoBehaviour {

	public GameObject		m_go_src = null;
	public GameObject		m_go_dst = null;

	public List< GameObject > 	m_l_candidates = new List< GameObject >();

	public void Open( GameObject go_src, int n_chase_range_r ) {
		
		m_go_src = go_src;

		SphereCollider sc = gameObject.GetComponent< SphereCollider >();
		// n_chase_range_r = 500 gives a radius of 5 units.
		sc.radius = n_chase_range_r * 0.01f;
	}

	public void Close() {

		m_go_src = null;
		m_go_dst = null;
		m_l_candidates.Clear();
	}

	public GameObject GetTarget() {

		if ( m_go_dst && m_go_dst.IsCharacterAlive() ) {
			
			return m_go_dst;
		}

		m_go_dst = GetAliveTarget();
		return m_go_dst;
	}

	public void AddCandidate( GameObject go_cand ) {
		
		if ( go_cand == null ) {
			return;
		}

		// Duplicates are ignored, so each object is listed at most once.
		if ( m_l_candidates.IndexOf( go_cand ) < 0 ) {
			m_l_candidates.Add( go_cand );
		}
	}

	public void ClearOutsideCandidate() {

		List< GameObject > l_remove = new List< GameObject >();

		foreach ( var it in m_l_candidates ) {

			// Only live candidates outside this collider's world bounds, an axis-aligned box
			// around the sphere, are dropped; dead or destroyed entries stay.
			if ( it && it.IsCharacterAlive() ) {

				
				if ( collider.bounds.Contains( it.transform.position ) == false ) {

					l_remove.Add( it );
				}
			}
		}

		Debug.Log( "!!!!!!! ClearOutsideCandidate, count : " + l_remove.Count );

		foreach ( var it in l_remove ) {
			m_l_candidates.Remove( it );
		}
		
		// Clears the target even when nothing was removed, so the next GetTarget picks again.
		ClearDstGameObject();
	}

	void OnTriggerEnter( Collider other ) {
		
		if ( other.gameObject.IsCharacter() == false ) {
			return;
		}
		
		if ( m_go_src == null ) {
			return;
		}
		
		FieldCharacterSystem fcs_oth = other.gameObject.GetComponent< FieldCharacterSystem >();
		FieldCharacterSystem fcs_src = m_go_src.GetComponent< FieldCharacterSystem >();
		
		if ( fcs_oth.charSide != fcs_src.charSide ) {
			
			// Find returns null when the object is absent, and a null GameObject converts to
			// false.
			if ( ! m_l_candidates.Find( ( GameObject go ) => { 
				return ( go == other.gameObject );
			} ) ) {
				
				m_l_candidates.Add( other.gameObject );
			}
		}
	}

	void OnTriggerExit( Collider other ) {
		
		if ( other.gameObject.IsCharacter() == false ) {
			return;
		}
		
		if ( m_go_src == null ) {
			return;
		}
		
		FieldCharacterSystem fcs_oth = other.gameObject.GetComponent< FieldCharacterSystem >();
		FieldCharacterSystem fcs_src = m_go_src.GetComponent< FieldCharacterSystem >();
		
		if ( fcs_oth.charSide != fcs_src.charSide ) {
			
			if ( m_l_candidates.Find( ( GameObject go ) => { 
				return ( go == other.gameObject );
			} ) ) {
				
				m_l_candidates.Remove( other.gameObject );

				if ( other.gameObject == m_go_dst ) {

					ClearDstGameObject();
				}
			}
		}
	}

	GameObject GetAliveTarget() {

		foreach ( var it in m_l_candidates ) {
			
			if ( it.IsCharacterAlive() ) {
				
				return it;
			}
		}
		
		return null;
	}

	/// <summary>
	/// m_go_src must be set and carry an FSMOwner, because both are used without checks.
	/// </summary>
	void ClearDstGameObject() {
		
		m_go_dst = null;
		NodeCanvas.StateMachines.FSMOwner fsm_owner = m_go_src.GetComponent< NodeCanvas.StateMachines.FSMOwner >();
		fsm_owner.blackboard.SetDataValue( "go_chase_target", null );
	}
}
