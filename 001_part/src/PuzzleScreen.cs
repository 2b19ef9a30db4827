using UnityEngine;

/// <summary>
/// Shows how many times each puzzle has been completed.
/// </summary>
public class PuzzleScreen : MonoBehaviour 
{		
	/// <summary>
	/// Drags shorter than this are treated as taps.
	/// </summary>
	private const float DRAG_THRESHOLD = 50f;
	
	[SerializeField] private TextMesh[] m_times_puzzle_completed_text_meshes;
	
	private PuzzleManager m_puzzle_mgr;
	
	private static PuzzleScreen s_instance = null;
	
	private void Awake()
	{
		// A second instance only logs an error; it is not destroyed and s_instance keeps the first
		// one.
		if(s_instance == null)
			s_instance = this;
		else
			Debug.LogError("ERROR: A second PuzzleScreen shouldn't exist, check Start scene");
	}
	
	public void init(PuzzleManager puzzle_manager)
	{		
	}
	
	public void on_input(ref POINTER_INFO ptr)
	{

	}
	
	public void update()
	{
	}
}
