// Stand-in for the iOS native plug-in's message dialog: logs it.
using UnityEngine;

public static class IOSNativePopUpManager
{
    public static void showMessage(string title, string message)
    {
        Debug.Log("IOSNativePopUp: " + title + " / " + message);
    }
}
