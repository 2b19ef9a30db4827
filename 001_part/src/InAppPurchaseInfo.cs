using System.Collections.Generic;

/// <summary>
/// What each store product is: its shop name, whether it is the single unit that sets the base
/// price or a pack or a special product, what it gives and how much.
/// </summary>
public class InAppPurchaseInfo
{
    public enum PRODUCT_TYPE
    {
        SINGLE,     // the smallest pack; its price is the base for the savings of the others
        PACK,
        SPECIAL,    // not listed in the shop
    }

    public enum UNIT_TYPE
    {
        GEM,
        GRAB,
        MACHINE,
    }

    private static readonly InAppPurchaseInfo[] s_products =
    {
        new InAppPurchaseInfo("grabs_25", "Grabs25", PRODUCT_TYPE.SINGLE, UNIT_TYPE.GRAB, IAPGeneric.GRABS_25_AMOUNT),
        new InAppPurchaseInfo("grabs_150", "Grabs150", PRODUCT_TYPE.PACK, UNIT_TYPE.GRAB, IAPGeneric.GRABS_150_AMOUNT),
        new InAppPurchaseInfo("grabs_350", "Grabs350", PRODUCT_TYPE.PACK, UNIT_TYPE.GRAB, IAPGeneric.GRABS_350_AMOUNT),
        new InAppPurchaseInfo("grabs_1000", "Grabs1000", PRODUCT_TYPE.PACK, UNIT_TYPE.GRAB, IAPGeneric.GRABS_1000_AMOUNT),
        new InAppPurchaseInfo("coins_500", "Coins500", PRODUCT_TYPE.SINGLE, UNIT_TYPE.GEM, IAPGeneric.COINS_500_AMOUNT),
        new InAppPurchaseInfo("coins_2000", "Coins2000", PRODUCT_TYPE.PACK, UNIT_TYPE.GEM, IAPGeneric.COINS_2000_AMOUNT),
        new InAppPurchaseInfo("coins_5000", "Coins5000", PRODUCT_TYPE.PACK, UNIT_TYPE.GEM, IAPGeneric.COINS_5000_AMOUNT),
        new InAppPurchaseInfo(TEXT_CONSTANTS.SECOND_MACHINE_PRODUCT_ID, "SpaceMachine", PRODUCT_TYPE.SPECIAL, UNIT_TYPE.MACHINE, 1),
        new InAppPurchaseInfo(TEXT_CONSTANTS.IOS_DOUBLE_CHECK_PRODUCT_ID, "FullVersion", PRODUCT_TYPE.SPECIAL, UNIT_TYPE.MACHINE, 1),
        new InAppPurchaseInfo(TEXT_CONSTANTS.FLICK_GIFT_PRODUCT_ID, "FlickGift", PRODUCT_TYPE.SPECIAL, UNIT_TYPE.GRAB, TEXT_CONSTANTS.FLICK_GIFT_CONSUMABLES),
    };

    public string ProductID { get; private set; }
    public string LongName { get; private set; }
    public PRODUCT_TYPE Type { get; private set; }
    public UNIT_TYPE UnitType { get; private set; }
    public int Amount { get; private set; }

    private InAppPurchaseInfo(string product_id, string long_name, PRODUCT_TYPE type, UNIT_TYPE unit_type, int amount)
    {
        ProductID = product_id;
        LongName = long_name;
        Type = type;
        UnitType = unit_type;
        Amount = amount;
    }

    /// <summary>
    /// Ids of the products the shop lists.
    /// </summary>
    public static string[] all_product_IDs_array
    {
        get
        {
            List<string> ids = new List<string>();
            foreach (InAppPurchaseInfo info in s_products)
            {
                if (info.Type != PRODUCT_TYPE.SPECIAL)
                    ids.Add(info.ProductID);
            }
            return ids.ToArray();
        }
    }

    /// <summary>
    /// The product with this id, or null for an unknown id.
    /// </summary>
    public static InAppPurchaseInfo from_str(string product_id)
    {
        foreach (InAppPurchaseInfo info in s_products)
        {
            if (info.ProductID == product_id)
                return info;
        }
        return null;
    }
}
