// Stand-in for Unity Ads: Advertisement (a video ad reported as watched), written for this project.
using System.Collections.Generic;
using UnityEngine;

public static class Advertisement
{
	public static List<string> shown = new List<string>();

	public static void Show(string zone, System.Action<bool> onFinished)
	{
		shown.Add(zone);
		Debug.Log("Advertisement.Show " + zone + ": watched (stand-in)");
		if (onFinished != null)
			onFinished(true);
	}
}
