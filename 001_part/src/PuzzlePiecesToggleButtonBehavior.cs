/*
 * Asks the scene's PuzzleManager to toggle the pieces of the puzzle id set in the inspector.
 */
using UnityEngine;

public class PuzzlePiecesToggleButtonBehavior : MonoBehaviour 
{
	[SerializeField] private int m_puzzle_id;
	
	private void TogglePuzzlePieces()
	{
		FindObjectOfType<PuzzleManager>().toggle_puzzle_pieces(m_puzzle_id);
	}
}
