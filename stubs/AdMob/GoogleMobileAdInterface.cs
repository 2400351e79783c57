// Stand-in for the AdMob plug-in's ad client interface: only the editor test setting the game applies.
public interface GoogleMobileAdInterface
{
    void InitEditorTesting(bool isEnabled, int fillRate);
}
