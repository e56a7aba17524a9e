// Stand-in for the Android Native plugin: AndroidNotificationManager (local notifications are recorded), written for this project.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidNotificationManager
{
	public static List<int> scheduled = new List<int>();
	static int s_n_last_id = 0;

	public static int ScheduleLocalNotification(string title, string msg, int seconds)
	{
		int id = ++s_n_last_id;
		scheduled.Add(id);
		Debug.Log("AndroidNotificationManager: #" + id + " '" + title + "' '" + msg + "' in " + seconds + "s (stand-in)");
		return id;
	}

	public static void CancelLocalNotification(int id)
	{
		scheduled.Remove(id);
		Debug.Log("AndroidNotificationManager: cancel #" + id + " (stand-in)");
	}
}
