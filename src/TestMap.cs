/*
 * Debug GUI with buttons that load a prefab from the Resources folder's ExportedAssets by name and
 * instantiate it at the origin, or unload it. LoadMap unloads the current map first, so only one
 * map is held at a time.
 */
using UnityEngine;

public class TestMap : MonoBehaviour {

	public GameObject m_go_map;

	public Object m_obj_map;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI() {
		
		GUI.color = Color.white;
		GUI.contentColor = Color.white;
		GUI.backgroundColor = Color.white;
		GUI.skin.settings.cursorColor = Color.white;
		
		GUILayout.BeginVertical();
		
		if ( GUILayout.Button( "Unload All" ) ) {
			
			UnloadMap();
		}
		
		if ( GUILayout.Button( "Load map1" ) ) {
			
			LoadMap( "map_1" );
		}
		
		if ( GUILayout.Button( "Load map2" ) ) {
			
			LoadMap( "map_2" );
		}
		
		GUILayout.EndVertical();
	}
	
	GameObject LoadMap( string prf_name ) {
		
		UnloadMap();
		m_obj_map = Resources.Load( "ExportedAssets/" + prf_name );
		
		m_go_map = Instantiate( m_obj_map, Vector3.zero, Quaternion.identity ) as GameObject;

		return m_go_map;
	}
	
	void UnloadMap() {
		
		// When no map is loaded, nothing happens, not even the lightmap reset.
		if ( m_go_map ) {
			
			//make sure you set all static lightmaps references to null prior to this call.
			foreach ( LightmapData lg in LightmapSettings.lightmaps ) {

				lg.lightmapFar = null;
				lg.lightmapNear = null;
			}
			LightmapSettings.lightmaps = new LightmapData[0];
			
			Destroy( m_go_map );
			m_go_map = null;
			m_obj_map = null;
			
			Resources.UnloadUnusedAssets();
		}
	}
	
}
