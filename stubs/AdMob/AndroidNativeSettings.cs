// Stand-in for the Android plug-ins' settings asset: the ad editor test values.
public class AndroidNativeSettings
{
    public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();

    public bool Is_Ad_EditorTestingEnabled = false;
    public int Ad_EditorFillRate = 100;
}
