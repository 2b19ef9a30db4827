using System.Collections;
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
		m_level_locked_text_mesh = m_level_locked_icon.GetComponentsInChildren<TextMesh>(true)[0];
		m_level_locked_text_mesh.text = m_level_item_unlocks.ToString();
		m_level_locked_icon.GetComponent<PackedSprite>().SetSprite(level_manager.get_arcade_sprite_name_for_level(m_level_item_unlocks));
		
		if (m_trade_in_level_item_unlocks > 0)
		{
			m_trade_in_level_locked = m_collection_set_to_check_trade_in_level_of.get_trade_in_level() < m_trade_in_level_item_unlocks;
			m_level_locked_text_mesh.text = PRIZELINE_LOCKED_TEXT + " " + m_trade_in_level_item_unlocks;
			m_collection_set_to_check_trade_in_level_of.register_trade_in_level_changed_handler(check_for_unlock_on_trade_in);
		}
		
		m_cost_text_mesh.text = m_storekit_button ? "" : m_currency_cost.ToString();
		m_description_text_mesh.text = string.Join("\n", m_item_description);
		
		if (m_should_shrink_on_tap)
			m_buy_button_object.GetComponent<AutoSpriteControlBase>().AddInputDelegate(shrink_button_on_tap);
		
		m_purchased = unlocked;
		ShopItemUnlocked unlocked_item = GetComponent<ShopItemUnlocked>();
		if (unlocked_item != null)
		{
			unlocked_item.controlIsEnabled = unlocked;
			unlocked_item.init(m_icons, m_render_depth_value);
		}
		OnEnable();
	}
	
	private void check_for_unlock_on_trade_in(int current_trade_level)
	{
		m_trade_in_level_locked = current_trade_level < m_trade_in_level_item_unlocks;
		OnEnable();
	}

    public void set_item_purchased(bool purchased)
    {
		m_purchased = purchased;
		Player.get_instance().set_shop_item_unlocked(name, purchased);
		
		ShopItemUnlocked unlocked_item = GetComponent<ShopItemUnlocked>();
		if (unlocked_item != null)
			unlocked_item.controlIsEnabled = purchased;
	}

    //Handles turning on / off of specific shop items based on if they have been purchased yet
    //only if they want to unlock only once
    public void shop_open_set_up(int player_level) 
	{
		m_level_locked = player_level < m_level_item_unlocks;
		bool locked = m_level_locked || m_trade_in_level_locked;
		
		m_level_locked_icon.gameObject.SetActive(locked);
		m_buy_button_object.SetActive(!locked);
		if (locked && !m_locked_icon_fade_coroutine_running && gameObject.activeInHierarchy)
			StartCoroutine(fade_locked_icon());
		
		if (m_purchased && m_unlocks_once)
			SetActive(false);
	}
	
	private IEnumerator fade_locked_icon()
	{
		m_locked_icon_fade_coroutine_running = true;
		SpriteBase icon = m_level_locked_icon.GetComponent<SpriteBase>();
		float start_time = Time.time;
		
		while (m_level_locked || m_trade_in_level_locked)
		{
			float alpha = Mathf.PingPong((Time.time - start_time) * LOCKED_ICON_FADE_HALF_PULSE_DURATION_INVERSE, 1.0f);
			icon.SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f - alpha));
			yield return null;
		}
		
		icon.SetColor(Color.white);
		m_locked_icon_fade_coroutine_running = false;
	}

    public void set_level_item_unlocks(int new_level)
    {
		m_level_item_unlocks = new_level;
		m_level_locked_text_mesh.text = new_level.ToString();
		OnEnable();
    }

    public void set_currency_cost(int new_cost)
    {
		m_currency_cost = new_cost;
		m_cost_text_mesh.text = new_cost.ToString();
    }
	
	public void invoke_method()
	{
		if (m_level_locked || m_trade_in_level_locked || (m_purchased && m_unlocks_once))
			return;
		
		if (m_storekit_button)
		{
#if UNITY_IPHONE
			IAPGeneric.purchaseProduct(m_product_id_string_iphone);
#else
			IAPGeneric.purchaseProduct(m_product_id_string_android);
#endif
			return;
		}
		
		Player player = Player.get_instance();
		if (player.get_currency() < m_currency_cost)
		{
			Debug.Log("Not enough coins for " + m_product_name);
			return;
		}
		
		player.add_currency(-(int)m_currency_cost, true);
		set_item_purchased(true);
		if (s_item_purchased_event != null)
			s_item_purchased_event();
		
		ShopItemUnlocked unlocked_item = GetComponent<ShopItemUnlocked>();
		if (unlocked_item != null)
			unlocked_item.turn_on_off_item();
		else
			turn_on();
		OnEnable();
	}
	
	/// <summary>
	/// The item's amount (plays gained, or the frame id of a frame item) goes with the call.
	/// </summary>
	public void turn_on()
	{
		m_script_with_method_to_invoke.SendMessage(m_method_to_invoke, m_number_of_consumables_gained);
	}
	
	public void OnEnable()
	{
		Player player = Player.get_instance();
		shop_open_set_up(player.is_using_premium_machines() ? player.get_space_level() : player.get_arcade_level());
	}

	// the fade coroutine stops with the object
	private void OnDisable()
	{
		m_locked_icon_fade_coroutine_running = false;
	}

    public void SetActive(bool active)
    {
		// an unlocked item stays to be chosen: only its buy button goes
		if (GetComponent<ShopItemUnlocked>() != null)
			m_buy_button_object.SetActive(active);
		else
			gameObject.SetActive(active);
    }
	
	private void shrink_button_on_tap(ref POINTER_INFO p_info)
	{
		if (p_info.evt == POINTER_INFO.INPUT_EVENT.PRESS)
			m_buy_button_object.transform.localScale = Vector3.one * BUTTON_SHRINK_FACTOR;
		else if (p_info.evt != POINTER_INFO.INPUT_EVENT.NO_CHANGE && p_info.evt != POINTER_INFO.INPUT_EVENT.DRAG)
			m_buy_button_object.transform.localScale = Vector3.one;
	}
}
