using UnityEngine;

public class PuzzleManager : MonoBehaviour
{
    /// <summary>
    /// Raised with the puzzle's index when a puzzle is completed.
    /// </summary>
    public static event System.Action<int> s_puzzle_completed_event;
    private const string TIMES_COMPLETED_KEY = "puzzle_times_completed_";

    /// <summary>
    /// Per puzzle id, the object holding its pieces.
    /// </summary>
    [SerializeField] private GameObject[] m_puzzle_pieces;

    public int get_times_puzzle_completed(int puzzle_id)
    {
        return PlayerPrefs.GetInt(TIMES_COMPLETED_KEY + puzzle_id, 0);
    }

    public void toggle_puzzle_pieces(int puzzle_id)
    {
        m_puzzle_pieces[puzzle_id].SetActive(!m_puzzle_pieces[puzzle_id].activeSelf);
    }
}
