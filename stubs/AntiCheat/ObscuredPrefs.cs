// Stand-in for CodeStage Anti-Cheat Toolkit: ObscuredPrefs (stores through PlayerPrefs under the same keys), written for this project.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static int GetInt( string key, int defaultValue = 0 ) { return PlayerPrefs.GetInt( key, defaultValue ); }
		public static void SetInt( string key, int value ) { PlayerPrefs.SetInt( key, value ); }
		public static string GetString( string key, string defaultValue = "" ) { return PlayerPrefs.GetString( key, defaultValue ); }
		public static void SetString( string key, string value ) { PlayerPrefs.SetString( key, value ); }
	}
}
