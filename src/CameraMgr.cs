/*
 * Sets up the camera rig for each map type and from database presets. SetMainCamera first switches
 * off panning, follow, both audio listeners and the follow scripts on the audio and playlist
 * objects, and moves those two objects to the origin. It then re-enables what the given
 * MapMgr.MAP_TYPE uses and applies that map's CameraPreset, either as CameraFollow offsets or as
 * the camera's own pose. SetMainCameraFollowPreset can then override the follow settings from a
 * DbMgr row.
 */
using UnityEngine;
using System;


public class CameraMgr : SingleTon<CameraMgr> {

	/// <summary>
	/// Used as CameraFollow offsets on the field, story and intro maps, and as an absolute camera
	/// pose on the hero and album maps.
	/// </summary>
	[System.Serializable]
	public struct CameraPreset {
		public Vector3 position;
		public Vector3 eulerAngles;
	}

	public GameObject 	m_main_camera;
	public GameObject 	m_master_audio;
	public GameObject 	m_playlist_ctrl;
	public GameObject 	m_gui_camera;

	//-------------------------------------------------------------
	// map_hero
	//-------------------------------------------------------------
	public CameraPreset	m_preset_hero_map = new CameraPreset();
	
	//-------------------------------------------------------------
	// map_albumn
	//-------------------------------------------------------------
	public CameraPreset	m_preset_albumn_map = new CameraPreset();

	//-------------------------------------------------------------
	// map_field
	//-------------------------------------------------------------
	public CameraPreset	m_preset_field_map = new CameraPreset();

	//-------------------------------------------------------------
	// map_story
	//-------------------------------------------------------------
	public CameraPreset	m_preset_story_map = new CameraPreset();
	
	//-------------------------------------------------------------
	// functions
	//-------------------------------------------------------------
	public void ShakeCamera( float f_x, float f_y, float f_time ) {
		
		// Shakes Camera.main, not m_main_camera, by x and y over f_time seconds.
		Camera cam = Camera.main;
		iTween.ShakePosition( cam.gameObject, iTween.Hash( "x", f_x, "y", f_y, "time", f_time ) );
	}

	public void OperateTitleAnimation( bool b ) {
		Animation ati = m_main_camera.GetComponent< Animation >();
		ati.enabled = b;

	}
	
	public Transform GetActiveAudioListenTransform() {
		
		if ( m_main_camera.activeInHierarchy ) {
			
			return m_main_camera.transform;
		}
		
		return null;
	}

	public void SetMainCamera( MapMgr.MAP_TYPE map_type, Transform tf_target = null ) {

		// m_main_camera must already carry UICamera, PanWithMouse, CameraFollow and AudioListener,
		// because these are used below without null checks.
		UICamera uic = m_main_camera.GetComponent< UICamera >();
		PanWithMouse pwt = m_main_camera.GetComponent< PanWithMouse >();
		CameraFollow cf = m_main_camera.GetComponent< CameraFollow >();
		AudioListener main_audio = m_main_camera.GetComponent< AudioListener >();
		AudioListener master_audio	= m_master_audio.SafeAddComponent< AudioListener >();
		
		FollowTransform	f_trf			= m_master_audio.SafeAddComponent< FollowTransform >();
		FollowTransform	playlist_f_trf	= m_playlist_ctrl.SafeAddComponent< FollowTransform >();

		cf.target = tf_target;
		// Reset step: these components are disabled, and each branch below re-enables only the
		// ones its map uses.
		pwt.enabled = false;
		cf.enabled = false;
		main_audio.enabled = false;
		master_audio.enabled = false;
		f_trf.enabled = false;
		playlist_f_trf.enabled = false;

		m_master_audio.transform.position = Vector3.zero;
		m_playlist_ctrl.transform.position = Vector3.zero;

		if ( map_type == MapMgr.MAP_TYPE.FieldMap ) {
			
			// Field map: the camera follows the target using the field preset as offsets, its own
			// listener is used, and the audio and playlist objects get the camera as their follow
			// target.
			cf.enabled = true;
			main_audio.enabled = true;
			f_trf.enabled = true;
			f_trf.tf_target = m_main_camera.transform;
			playlist_f_trf.enabled = true;
			playlist_f_trf.tf_target = m_main_camera.transform;

			cf.positionOffset = m_preset_field_map.position;
			cf.rotationOffset = m_preset_field_map.eulerAngles;
			
		} else if ( map_type == MapMgr.MAP_TYPE.HeroMap ) {
			
			// Hero map: mouse panning and UI camera input are on, and the camera is placed at the
			// fixed hero pose.
			pwt.enabled = true;
			uic.enabled = true;
			master_audio.enabled = true;
			
			m_main_camera.transform.position = m_preset_hero_map.position;
			m_main_camera.transform.eulerAngles = m_preset_hero_map.eulerAngles;

		} else if ( map_type == MapMgr.MAP_TYPE.AlbumnMap ) {
			
			cf.enabled = true;
			master_audio.enabled = true;
			
			m_main_camera.transform.position = m_preset_albumn_map.position;
			m_main_camera.transform.eulerAngles = m_preset_albumn_map.eulerAngles;
			
		} else if ( map_type == MapMgr.MAP_TYPE.StoryMap ) {
			
			cf.enabled = true;
			master_audio.enabled = true;

			cf.positionOffset = m_preset_story_map.position;
			cf.rotationOffset = m_preset_story_map.eulerAngles;
			
		} else if ( map_type == MapMgr.MAP_TYPE.IntroMap ) {
			
			// Intro map stages the field preset as follow offsets but leaves CameraFollow
			// disabled.
			master_audio.enabled = true;

			cf.positionOffset = m_preset_field_map.position;
			cf.rotationOffset = m_preset_field_map.eulerAngles;
		}
	}

	public bool IsInsideMainCameraFrustum( Vector3 v_local_pos, Transform tf_parent = null ) {

		Vector3 v = v_local_pos;

		if ( tf_parent ) {

			v = tf_parent.TransformPoint( v_local_pos );
		}

		// Tests a 1-unit cube centred on the point, so a point up to half a unit outside the
		// frustum still counts as inside; without tf_parent the point is taken as world space.
		Bounds b = new Bounds( v, Vector3.one );
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes( m_main_camera.camera );

		if ( GeometryUtility.TestPlanesAABB( planes, b ) ) {
			return true;
		}

		return false;
	}

	public void SetMainCameraFollowPreset( string preset_name, Transform tf_target = null ) {
		
		CameraFollowPresetDataRow cfpdr = 
			DbMgr.inst.GetCameraFollowPresetDataRow( preset_name );
		
		if ( cfpdr != null ) {
			
			CameraFollow cf = m_main_camera.GetComponent< CameraFollow >();
			// Database values are integers in hundredths: n_pos_offset_y = 250 gives a 2.5 offset,
			// and n_follow_speed = 300 gives followSpeed 3.
			Vector3 v_pos_offset = new Vector3( cfpdr.n_pos_offset_x * 0.01f,
			                                   cfpdr.n_pos_offset_y * 0.01f, 
			                                   cfpdr.n_pos_offset_z * 0.01f );
			Vector3 v_rot_offset = new Vector3( cfpdr.n_rot_offset_x * 0.01f,
			                                   cfpdr.n_rot_offset_y * 0.01f, 
			                                   cfpdr.n_rot_offset_z * 0.01f );
			
			cf.positionOffset		= v_pos_offset;
			cf.rotationOffset 		= v_rot_offset;
			cf.followSpeed			= cfpdr.n_follow_speed * 0.01f;
			cf.rotateDamping		= cfpdr.n_rotate_damping * 0.01f;

			// A null tf_target keeps the current follow target instead of clearing it.
			if ( tf_target ) {
				cf.target = tf_target;
			}
			
		} else {
			
			Debug.LogWarning( "There is no camera follow preset, name: " + preset_name );
		}
	}

}
