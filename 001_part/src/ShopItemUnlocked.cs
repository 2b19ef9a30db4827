public class ShopItemUnlocked : UIStateToggleBtn
{
    public enum UnlockTypes
    {
    }

    /// <summary>
    /// Icons are drawn at render_depth.
    /// </summary>
    public void init(PackedSprite[] icons, DepthManager.DepthValues render_depth)
    {
    }

    public void set_active(bool active)
    {
    }

    /// <summary>
    /// The EZ GUI input delegate signature; it passes the pointer by ref.
    /// </summary>
    private void turn_on_off_item_delegate(ref POINTER_INFO ptr)
    {
    }

    public void turn_on_off_item()
    {
    }

    public void set_icons_active(bool active)
    {
    }

    protected override void OnEnable()
    {
    }

    public void check_checkbox()
    {
    }

    /// <summary>
    /// Overrides the base cleanup.
    /// </summary>
    public override void OnDestroy()
    {
    }
}
