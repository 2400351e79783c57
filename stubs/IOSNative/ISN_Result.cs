// Stand-in for the iOS native plug-in's request result.
public class ISN_Result
{
    public bool IsSucceeded;
    public ISN_Error Error;
}
