// Stand-in for Prime31's StoreKitProduct: one product of the store catalogue.
public class StoreKitProduct
{
    public string productIdentifier;
    public string title;
    public string description;
    public float price;
    public string currencySymbol;
    public string currencyCode;
    public string formattedPrice;
}
