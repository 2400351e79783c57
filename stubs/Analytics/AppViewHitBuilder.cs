// Stand-in for the Google Analytics plug-in's screen view hit.
public class AppViewHitBuilder
{
    private string _screenName;

    public AppViewHitBuilder SetScreenName(string screenName) { _screenName = screenName; return this; }

    public string GetScreenName() { return _screenName; }
}
