// Stand-in for the Google Play games connection: connecting always succeeds.
using System;
using UnityEngine;

public class GooglePlayConnection : MonoBehaviour
{
    public static event Action ActionPlayerConnected;
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;

    public void Connect()
    {
        State = GPConnectionState.STATE_CONNECTED;
        Debug.Log("GooglePlay: connected");
        if (ActionPlayerConnected != null) ActionPlayerConnected();
        if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true });
    }
}
