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
        FindObjectOfType<AchievementSystem>().init();
        FindObjectOfType<GameUIManager>().initialize_mission_screens();
    }
}
