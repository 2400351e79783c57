// Stand-in for the billing plug-in's result of a store request.
public class BillingResult
{
    public const int OK = 0;
    public const int NOT_PAID = 1;
    public const int NOT_OWNED = 8;

    public int Response;
    public string Message;
    public GooglePurchaseTemplate Purchase;

    public bool IsSuccess {
        get { return Response == OK; }
    }

    public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
    {
        Response = response;
        Message = message;
        Purchase = purchase;
    }
}
