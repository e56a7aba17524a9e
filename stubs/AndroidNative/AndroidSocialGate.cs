// Stand-in for the Android Native plugin: AndroidSocialGate (share intents are recorded), written for this project.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidSocialGate
{
	public static List<string> shared = new List<string>();

	public static void StartShareIntent(string caption, string message, string packageNamePattern = "")
	{
		string entry = caption + " | " + message + (string.IsNullOrEmpty(packageNamePattern) ? "" : " | " + packageNamePattern);
		shared.Add(entry);
		Debug.Log("AndroidSocialGate.StartShareIntent: " + entry + " (stand-in)");
	}
}
