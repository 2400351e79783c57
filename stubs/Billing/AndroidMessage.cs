// Stand-in for the Android native message dialog: logs it and keeps the last one.
using UnityEngine;

public class AndroidMessage
{
    public static string lastTitle;
    public static string lastMessage;

    public static void Create(string title, string message)
    {
        lastTitle = title;
        lastMessage = message;
        Debug.Log("AndroidMessage: " + title + " / " + message);
    }
}
