/// <summary>
/// Keys, identifiers and tuning values shared by the game's scripts.
/// </summary>
public static class TEXT_CONSTANTS
{
    // PLAYERPREFS KEYS //
    public const string LOADING_SCREEN_RESET = "loading_screen_reset";
    public const string RECENT_SCENE_MF = "recent_scene_mf";
    public const string SCENE_TO_LOAD = "scene_to_load";

    // LINK BUTTON IDENTIFIERS //
    public const string LIKE_US_BTN = "LIKE_US";
    public const string RATE_US_BTN = "RATE_US";

    // PRODUCT IDS //
    public const string SECOND_MACHINE_PRODUCT_ID = "iOS_long_sdmc1";
    public const string IOS_DOUBLE_CHECK_PRODUCT_ID = "ia_double_check";
    public const string FLICK_GIFT_PRODUCT_ID = "ia_flick_gift";

    // PLAYS //
    public const int DEFAULT_FIRST_TIME_MACHINE_PLAYS = 20;
    public const int FLICK_GIFT_CONSUMABLES = 10;
    public const int HOME_UNLOCK_PRIZE_CURRENCY = 100;

    // OFFLINE REGENERATION CAP PER BACKSTOCK RANK (RANK 0 OF THE ARCADE USES THE MAIN MENU'S DEFAULT) //
    public const int DEFAULT_REGEN_MAX_ARCADE_2 = 15;
    public const int DEFAULT_REGEN_MAX_ARCADE_3 = 20;
    public const int DEFAULT_REGEN_MAX_ARCADE_4 = 25;
    public const int DEFAULT_REGEN_MAX_ARCADE_5 = 30;
    public const int DEFAULT_REGEN_MAX_ARCADE_6 = 40;

    public const int DEFAULT_REGEN_MAX_SPACE_1 = 10;
    public const int DEFAULT_REGEN_MAX_SPACE_2 = 15;
    public const int DEFAULT_REGEN_MAX_SPACE_3 = 20;
    public const int DEFAULT_REGEN_MAX_SPACE_4 = 25;
    public const int DEFAULT_REGEN_MAX_SPACE_5 = 30;
    public const int DEFAULT_REGEN_MAX_SPACE_6 = 40;
}
