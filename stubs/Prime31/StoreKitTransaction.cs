// Stand-in for Prime31's StoreKitTransaction: a finished purchase.
public class StoreKitTransaction
{
    public string productIdentifier;
}
