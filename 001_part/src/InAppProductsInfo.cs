/*
 * Shows store prices and pack savings on the shop's pack buttons, and caches both in PlayerPrefs
 * so they can be shown before the store answers. Awake registers the product-list listeners, and
 * Start paints the cached values before it requests fresh product data. On success, save_iap_info
 * records each formatted price and the single-unit base prices, then writes cost and savings onto
 * every pack. On failure, the cache is loaded again. A pack's child transform must carry the
 * product's LongName, because lookups and PlayerPrefs keys both use it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class InAppProductsInfo : MonoBehaviour
{
    private const string PATH_TO_COST_TEXT = "Buy/Cost/CostText";
    private const string PATH_TO_SAVINGS_TEXT = "Savings/SavingsText";
    private const string PATH_TO_SHOP_ITEM = "Buy/ItemButton";
    private const string SAVED_PRICE_KEY = "iap_price_";
    private const string SAVED_SAVINGS_KEY = "iap_savings_";

    /// <summary>
    /// Price of the single-unit gem product. Per-unit cost is this divided by
    /// IAPGeneric.COINS_500_AMOUNT. It stays zero until a single product arrives in a product list.
    /// </summary>
    private float m_coins_base_value;
    private float m_grabs_base_value;
    /// <summary>
    /// Formatted store price per product LongName. It supplies the currency format for the savings
    /// text, so a product's entry must be written before its savings are computed.
    /// </summary>
    private Dictionary<string, string> m_product_prices;
    /// <summary>
    /// Savings texts at least this long get m_long_str_character_size. Texts at least
    /// m_longest_string_length long get the smaller m_longest_str_character_size instead.
    /// </summary>
    [SerializeField] private int m_long_string_length;
    [SerializeField] private int m_longest_string_length;
    [SerializeField] private float m_long_str_character_size;
    [SerializeField] private float m_longest_str_character_size;

    private void Awake()
    {
        m_product_prices = new Dictionary<string, string>();
        // Listeners go in before Start sends the request, so no answer can arrive unheard.
        IAPGeneric.register_product_list_listeners(product_list_received, product_list_received_failed);
    }

    private void Start()
    {
        // Cached prices show at once, and the request below overwrites them when the store
        // answers.
        load_iap_info();

        StoreKitBinding.requestProductData(InAppPurchaseInfo.all_product_IDs_array);
    }

    private void product_list_received(List<StoreKitProduct> products)
    {
        save_iap_info(products);
    }

    private void save_iap_info(List<StoreKitProduct> products)
    {
        InAppPurchaseInfo info;
        foreach (StoreKitProduct product in products)
        {
            info = InAppPurchaseInfo.from_str(product.productIdentifier);

            // Written before set_savings_text below, which reads this entry to copy the price
            // format.
            m_product_prices[info.LongName] = product.formattedPrice;

            // Singles only set the base value. A pack handled earlier in the same list while that
            // base is still zero gets a singles price of zero and shows no savings.
            if (info.Type == InAppPurchaseInfo.PRODUCT_TYPE.SINGLE)
            {
                if (info.UnitType == InAppPurchaseInfo.UNIT_TYPE.GEM)
                    m_coins_base_value = product.price;
                else // GRAB
                    m_grabs_base_value = product.price;
            }
            else
            {
                // The pack is the child whose name equals LongName. Its shop button sits at
                // Buy/ItemButton beneath it.
                Transform iap_transform = transform.Find(info.LongName);
                set_cost_text(iap_transform.Find(PATH_TO_SHOP_ITEM), product.formattedPrice);
                set_savings_text(iap_transform, info.ProductID, product.price);
            }
        }
    }

    private void product_list_received_failed(string error)
    {
        // The prices saved by the last answer stay on show
        load_iap_info();
    }

    /// <summary>
    /// item is the pack's shop button; the cost text sits beside it under the pack.
    /// </summary>
    private void set_cost_text(Transform item, string price)
    {
        // ItemButton's parent is Buy, and Buy's parent is the pack. The pack's name is the
        // LongName that load_iap_info later uses as the key.
        Transform pack = item.parent.parent;
        pack.Find(PATH_TO_COST_TEXT).GetComponent<TextMesh>().text = price;
        PlayerPrefs.SetString(SAVED_PRICE_KEY + pack.name, price);
    }

    /// <summary>
    /// What the pack saves against buying its amount in single units at the base value,
    /// written in the pack's own price format.
    /// </summary>
    private void set_savings_text(Transform item, string product_ID, float price)
    {
        InAppPurchaseInfo info = InAppPurchaseInfo.from_str(product_ID);
        bool coins = info.UnitType == InAppPurchaseInfo.UNIT_TYPE.GEM;
        // Worked example: if the single costs 0.99 for COINS_500_AMOUNT units and the pack holds
        // five times that amount, singles_price is 4.95.
        float singles_price = (coins ? m_coins_base_value / IAPGeneric.COINS_500_AMOUNT : m_grabs_base_value / IAPGeneric.GRABS_25_AMOUNT) * info.Amount;

        // No savings text is written or saved when buying singles costs no more than the pack.
        if (singles_price <= price)
            return;

        // Every run of digits in the pack's own formatted price is replaced by the saving. For
        // example, "$3.99" with a 4.95 singles price becomes "SAVE $0.96".
        string savings = "SAVE " + Regex.Replace(m_product_prices[info.LongName], @"\d[\d.,]*", (singles_price - price).ToString("0.00"));
        show_savings_text(item, savings);
        PlayerPrefs.SetString(SAVED_SAVINGS_KEY + item.name, savings);
    }

    private void show_savings_text(Transform item, string savings)
    {
        TextMesh text = item.Find(PATH_TO_SAVINGS_TEXT).GetComponent<TextMesh>();
        text.text = savings;

        // The longest threshold is checked first. Text shorter than m_long_string_length keeps its
        // current character size.
        if (savings.Length >= m_longest_string_length)
            text.characterSize = m_longest_str_character_size;
        else if (savings.Length >= m_long_string_length)
            text.characterSize = m_long_str_character_size;
    }

    private void load_iap_info()
    {
        foreach (string product_ID in InAppPurchaseInfo.all_product_IDs_array)
        {
            string name = InAppPurchaseInfo.from_str(product_ID).LongName;
            // Products never priced by an earlier answer are skipped. Savings are restored only
            // when one was saved.
            if (!PlayerPrefs.HasKey(SAVED_PRICE_KEY + name))
                continue;

            Transform item = transform.Find(name);
            set_cost_text(item.Find(PATH_TO_SHOP_ITEM), PlayerPrefs.GetString(SAVED_PRICE_KEY + name));
            if (PlayerPrefs.HasKey(SAVED_SAVINGS_KEY + name))
                show_savings_text(item, PlayerPrefs.GetString(SAVED_SAVINGS_KEY + name));
        }
    }
}
