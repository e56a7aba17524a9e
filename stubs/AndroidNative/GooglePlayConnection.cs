// Stand-in for the Android Native plugin: GooglePlayConnection (sign-in reports what was asked), written for this project.
using UnityEngine;

public class GooglePlayConnection
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
	public static GooglePlayConnection instance = new GooglePlayConnection();

	public void connect()
	{
		state = GPConnectionState.STATE_CONNECTED;
		Debug.Log("GooglePlayConnection.connect: signed in (stand-in)");
	}

	public void disconnect()
	{
		state = GPConnectionState.STATE_DISCONNECTED;
		Debug.Log("GooglePlayConnection.disconnect: signed out (stand-in)");
	}
}
