using UnityEngine;

public class PuzzleManager : MonoBehaviour
{
    /// <summary>
    /// Raised with the puzzle's index when a puzzle is completed.
    /// </summary>
    public static event System.Action<int> s_puzzle_completed_event;
}
