// Stand-in for the billing plug-in's product details: a plain record of what a test sets with GoogleIAB.SetProducts.
public class GoogleSkuInfo
{
    public string productId { get; private set; }
    public string title { get; private set; }
    public string description { get; private set; }
    public string price { get; private set; }
    public string priceCurrencyCode { get; private set; }
    public long priceAmountMicros { get; private set; }

    // Test-facing: a product as the store would list it (price is the formatted text, micros the amount).
    public GoogleSkuInfo(string productId, string title, string description, string price,
        string priceCurrencyCode, long priceAmountMicros)
    {
        this.productId = productId;
        this.title = title;
        this.description = description;
        this.price = price;
        this.priceCurrencyCode = priceCurrencyCode;
        this.priceAmountMicros = priceAmountMicros;
    }
}
