using System;
using System.Collections.Generic;
using UnityEngine;

public class InAppProductsInfo : MonoBehaviour
{
    private const string PATH_TO_COST_TEXT = "Buy/Cost/CostText";
    private const string PATH_TO_SAVINGS_TEXT = "Savings/SavingsText";
    private const string PATH_TO_SHOP_ITEM = "Buy/ItemButton";

    private float m_coins_base_value;
    private float m_grabs_base_value;
    private Dictionary<string, string> m_product_prices;
    [SerializeField] private int m_long_string_length;
    [SerializeField] private int m_longest_string_length;
    [SerializeField] private float m_long_str_character_size;
    [SerializeField] private float m_longest_str_character_size;

    private void Awake()
    {
        m_product_prices = new Dictionary<string, string>();
    }

    private void Start()
    {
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

            m_product_prices[info.LongName] = product.formattedPrice;

            if (info.Type == InAppPurchaseInfo.PRODUCT_TYPE.SINGLE)
            {
                if (info.UnitType == InAppPurchaseInfo.UNIT_TYPE.GEM)
                    m_coins_base_value = product.price;
                else // GRAB
                    m_grabs_base_value = product.price;
            }
            else
            {
                Transform iap_transform = transform.Find(info.LongName);
                set_cost_text(iap_transform.Find(PATH_TO_SHOP_ITEM), product.formattedPrice);
                set_savings_text(iap_transform, info.ProductID, product.price);
            }
        }
    }

    private void product_list_received_failed(string error)
    {
    }

    private void set_cost_text(Transform item, string price)
    {
    }

    private void set_savings_text(Transform item, string product_ID, float price)
    {
    }

    private void load_iap_info()
    {
    }
}
