// Stand-in for the billing plug-in's purchase record: made by GoogleIAB when a test has let a purchase succeed.
public class GooglePurchase
{
    public string orderId { get; private set; }
    public string productId { get; private set; }

    internal GooglePurchase(string orderId, string productId)
    {
        this.orderId = orderId;
        this.productId = productId;
    }
}
