using UnityEngine;

/// <summary>
/// The machine scenes' game: starts and runs the scene's managers.
/// </summary>
public class GameClawz : GameBase
{
    public const int NUMBER_OF_GAME_MODES = 2;

    public static GameClawz s_game = null;

    public Player m_player;
    public ReportManager m_report_mgr;

    private void Start()
    {
        s_game = this;
        m_player = Player.get_instance();
        m_report_mgr = new ReportManager();

        LevelManager level_mgr = FindObjectOfType<LevelManager>();
        FindObjectOfType<PuzzleFrameManager>().load_instance_data(m_scene_number);
        ShopItemGroup.empty_static_variables();
        foreach (ShopItem item in FindObjectsOfType<ShopItem>()) item.init(m_player.is_shop_item_unlocked(item.name), level_mgr);
        foreach (ShopHelp help in FindObjectsOfType<ShopHelp>()) help.init();
        FindObjectOfType<GameUIManager>().init(this, m_player, level_mgr, FindObjectOfType<PuzzleManager>(), null);
    }

    private void OnApplicationQuit()
    {
        FindObjectOfType<PuzzleFrameManager>().save_instance_data(m_scene_number);
    }
}
