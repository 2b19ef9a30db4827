using UnityEngine;

/// <summary>
/// Keeps track of the puzzle frame objects currently shown under each parent.
/// </summary>
public class PuzzleFrameManager : MonoBehaviour
{
	[SerializeField] private GameObject[] m_puzzle_frames;	
	[SerializeField] private Transform[] m_puzzle_frame_parents;
	
	private GameObject[] m_current_puzzle_frames;	
	private int m_current_puzzle_frame_index = 0;
	
	/// <summary>
	/// Single instance per scene.
	/// </summary>
	private static PuzzleFrameManager s_instance = null;
	
	private void Awake()
	{
	}
	
	/// <summary>
	/// frame_id indexes m_puzzle_frames.
	/// </summary>
	public void set_frame(int frame_id)
	{
	}
	
	private void delete_current_puzzle_frames()
	{
	}
	
	private void make_puzzle_frame_current(GameObject puzzle_frame)
	{
	}
	
	/// <summary>
	/// Keyed by scene, so each scene keeps its own frame.
	/// </summary>
	public void save_instance_data(int scene)
	{
	}
	
	public void load_instance_data(int scene)
	{
	}
}
