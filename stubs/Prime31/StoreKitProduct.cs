// Stand-in for Prime31's StoreKitProduct: one product of the store catalogue.
public class StoreKitProduct
{
    public string productIdentifier;
    public float price;
    public string formattedPrice;
}
