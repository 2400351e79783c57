// Stand-in for the Google Play games connection result.
public class GooglePlayConnectionResult
{
    public bool IsSuccess;
    public int code;
}
