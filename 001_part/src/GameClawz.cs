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

    private BonusManager m_bonus_mgr;
    private CollectionSetManager m_collection_set_mgr;
    private GameUIManager m_game_ui_mgr;

    private void Start()
    {
        s_game = this;
        m_player = Player.get_instance();
        m_report_mgr = new ReportManager();
        m_bonus_mgr = FindObjectOfType<BonusManager>();
        m_collection_set_mgr = FindObjectOfType<CollectionSetManager>();
        m_collection_set_mgr.init(FindObjectOfType<Spawner>(), this);
        m_game_ui_mgr = FindObjectOfType<GameUIManager>();
        m_game_ui_mgr.init(this, m_player, FindObjectOfType<LevelManager>(), FindObjectOfType<PuzzleManager>(), quit_to_main);
        m_game_ui_mgr.load_instance_data(m_scene_number);
        m_collection_set_mgr.post_init();
    }

    private void Update()
    {
        m_game_ui_mgr.update(m_player, m_bonus_mgr, this, null);
    }

    private void OnApplicationPause(bool paused)
    {
        if (paused)
            m_game_ui_mgr.show_out_of_consumables_screen_after_pause();
        else
            m_game_ui_mgr.return_from_pause();
    }

    private void OnApplicationQuit()
    {
        m_collection_set_mgr.save_instance_data(m_scene_number);
    }

    public void quit_to_main()
    {
        m_game_ui_mgr.save_instance_data(m_scene_number);
        m_collection_set_mgr.save_instance_data(m_scene_number);
        m_player.SaveToDisk();
        Application.LoadLevel("MainMenu");
    }
}
