using UnityEngine;

/// <summary>
/// One shop entry, bought with coins or through an in-app purchase, and possibly locked by level or
/// trade-in level.
/// </summary>
public class ShopItem : MonoBehaviour 
{
	public enum IAP_purchase_type { IAP_NONE, IAP_COINS, IAP_GRABS, IAP_REMOVE_ADS, IAP_SECOND_MACHINE };
	
	private const string PRIZELINE_LOCKED_TEXT = "Prizeline";
	private const float LOCKED_ICON_FADE_HALF_PULSE_DURATION = 2.5f;
	/// <summary>
	/// Derived from the duration: 1 / 2.5 = 0.4. It updates automatically if the duration changes.
	/// </summary>
	private	const float LOCKED_ICON_FADE_HALF_PULSE_DURATION_INVERSE = 1.0f / LOCKED_ICON_FADE_HALF_PULSE_DURATION;
	private const float BUTTON_SHRINK_FACTOR = 0.9f;
    /// <summary>
    /// A fractional unlock level such as 1.2 unlocks at sub-level 2.
    /// </summary>
    [SerializeField] private int m_level_item_unlocks = 1; //This allows us to have a level of item unlock, i.e. 1.1, 1.2, etc. where the shop item is unlocked at .2.
	[SerializeField] private ForceDeactivate m_level_locked_icon;
	
    /// <summary>
    /// Marks the item as a store purchase rather than a coin purchase.
    /// </summary>
    [SerializeField] private bool m_storekit_button = false;
	[SerializeField] private string m_product_name;
	[SerializeField] private string[] m_item_description;
	
	/// <summary>
	/// Each platform needs its own product id.
	/// </summary>
	[SerializeField] private string m_product_id_string_android;
	[SerializeField] private string m_product_id_string_amazon;
	[SerializeField] private string m_product_id_string_iphone;
	
	[SerializeField] private IAP_purchase_type m_iap_purchase_type = IAP_purchase_type.IAP_NONE;
	
	/// <summary>
	/// Once-only items are hidden after purchase when the shop opens.
	/// </summary>
	[SerializeField] private bool m_unlocks_once = true;
    [SerializeField] private PackedSprite[] m_icons;
	[SerializeField] private int m_number_of_consumables_gained;
	/// <summary>
	/// Called by name on m_script_with_method_to_invoke when the purchase goes through.
	/// </summary>
	[SerializeField] private string m_method_to_invoke;
	[SerializeField] private TextMesh m_cost_text_mesh;
	[SerializeField] private TextMesh m_description_text_mesh;
	[SerializeField] private MonoBehaviour m_script_with_method_to_invoke;
	
	[SerializeField] private float m_currency_cost = 100;
	
	[SerializeField] private DepthManager.DepthValues m_render_depth_value = DepthManager.DepthValues.DEFAULT;
	
	/// <summary>
	/// Item stays locked until this set reaches m_trade_in_level_item_unlocks.
	/// </summary>
	[SerializeField] private CollectionSet m_collection_set_to_check_trade_in_level_of;
	
	[SerializeField] private int m_trade_in_level_item_unlocks;
	
	/// <summary>
	/// Shares its time limit with other items that have this flag.
	/// </summary>
	[SerializeField] private bool m_has_shared_time_limit = false;
	[SerializeField] private bool m_should_shrink_on_tap = false;
	[SerializeField] private GameObject m_buy_button_object;
	
	private TextMesh m_level_locked_text_mesh;
	
    private bool m_purchased;

    /// <summary>
    /// m_level_locked and m_trade_in_level_locked are separate, and either one hides the item.
    /// </summary>
    private bool m_level_locked; //Must reach a certain level before being able to show
	
	private bool m_trade_in_level_locked;
	
	/// <summary>
	/// Prevents a second fade coroutine from starting while one is running.
	/// </summary>
	private bool m_locked_icon_fade_coroutine_running;

	/// <summary>
	/// Raised when an item is bought.
	/// </summary>
	public static event System.Action s_item_purchased_event;

    public void init(bool unlocked, LevelManager level_manager)
    {
	}
	
	private void check_for_unlock_on_trade_in(int current_trade_level)
	{
	}

    public void set_item_purchased(bool purchased)
    {
	}

    //Handles turning on / off of specific shop items based on if they have been purchased yet
    //only if they want to unlock only once
    public void shop_open_set_up(int player_level) 
	{
	}

    public void set_level_item_unlocks(int new_level)
    {
    }

    public void set_currency_cost(int new_cost)
    {
    }
	
	public void invoke_method()
	{
	}
	
	public void turn_on()
	{
	}
	
	public void OnEnable()
	{
	}

    public void SetActive(bool active)
    {
    }
	
	private void shrink_button_on_tap(ref POINTER_INFO p_info)
	{
	}
}
