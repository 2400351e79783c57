// Stand-in for the Google Play games request result.
public class GooglePlayResult
{
    public bool IsSucceeded;
    public string Message;
}
