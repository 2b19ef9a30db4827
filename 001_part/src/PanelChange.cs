/// <summary>
/// Panels whose bring-in calls the delegates registered with GameUIManager; indexes its panels.
/// </summary>
public enum PanelChange
{
    MAIN_PANEL,
    SHOP_PANEL,
    PRIZES_PANEL,
    PUZZLE_PANEL,
    HUD_PANEL,
}
