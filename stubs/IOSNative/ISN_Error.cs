// Stand-in for the iOS native plug-in's error of a failed request.
public class ISN_Error
{
    public int Code;
    public string Description;
}
