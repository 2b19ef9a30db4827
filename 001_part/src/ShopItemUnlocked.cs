/*
 * A toggle button for a shop item. Items that share an unlock type form a group in which one item
 * is active. The active flag is stored in PlayerPrefs under the scene name and the object name. A
 * press asks the group to change which item is active instead of toggling the button itself.
 * check_checkbox shows the state through the toggle and the icon sprites. init must run before any
 * press, because it sets the group and the icons.
 */
using UnityEngine;

public class ShopItemUnlocked : UIStateToggleBtn
{
    public enum UnlockTypes
    {
        /// <summary>
        /// These values also index GameUIManager's shop sub-panels and serve as the group id.
        /// </summary>
        PUZZLE_FRAME,
    }

    private const string ACTIVE_KEY = "shop_item_active_";

    /// <summary>
    /// Items of one type form a group where one is active; the default one is owned from the start.
    /// </summary>
    [SerializeField] private UnlockTypes m_unlock_type;
    [SerializeField] private bool m_is_default;

    private PackedSprite[] m_icons;
    private ShopItemGroup m_group;
    private bool m_active;

    public void init(PackedSprite[] icons, DepthManager.DepthValues render_depth)
    {
        m_icons = icons;
        foreach (PackedSprite icon in m_icons)
            icon.GetComponent<Renderer>().sortingOrder = (int)render_depth;

        m_group = ShopItemGroup.get_group((int)m_unlock_type);
        m_group.add_shop_item(this);
        if (m_is_default)
        {
            m_group.set_default(this);
            // The default item counts as purchased from the start.
            GetComponent<ShopItem>().set_item_purchased(true);
        }
        SetInputDelegate(turn_on_off_item_delegate);

        // the item's effect was saved by its own target
        m_active = PlayerPrefs.GetInt(active_key(), m_is_default ? 1 : 0) == 1;
        check_checkbox();
    }

    /// <summary>
    /// Because the key uses the scene name and the object name, two items with the same name in one
    /// scene share one saved flag.
    /// </summary>
    private string active_key()
    {
        return ACTIVE_KEY + Application.loadedLevelName + "_" + name;
    }

    public void set_active(bool active)
    {
        m_active = active;
        PlayerPrefs.SetInt(active_key(), active ? 1 : 0);
        check_checkbox();
        if (active)
            GetComponent<ShopItem>().turn_on();
    }

    private void turn_on_off_item_delegate(ref POINTER_INFO ptr)
    {
        if (!Utilities.is_action_pressed(ptr))
            return;
        turn_on_off_item();
        // the group sets the toggle state, not the button
        ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
    }

    /// <summary>
    /// Pressing the active item hands the group back to its default item. Pressing an inactive item
    /// makes it the only active one.
    /// </summary>
    public void turn_on_off_item()
    {
        if (!controlIsEnabled)
            return;
        if (m_active)
            m_group.activate_default();
        else
            m_group.deactivate_all_but(this);
    }

    public void set_icons_active(bool active)
    {
        foreach (PackedSprite icon in m_icons)
            icon.gameObject.SetActive(active);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        check_checkbox();
    }

    public void check_checkbox()
    {
        SetToggleState(m_active ? 1 : 0);
        // m_icons is null until init runs, and OnEnable can call this earlier.
        if (m_icons != null)
            set_icons_active(m_active);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Skipped when init never ran, because there is then no group to leave.
        if (m_group != null)
            m_group.remove_shop_item(this);
    }
}
