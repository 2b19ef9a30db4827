/*
 * Places a copy of the chosen frame prefab under every frame parent, destroying the previous
 * copies, and saves the chosen index in PlayerPrefs per scene.
 */
using UnityEngine;

public class PuzzleFrameManager : MonoBehaviour
{
	[SerializeField] private GameObject[] m_puzzle_frames;	
	[SerializeField] private Transform[] m_puzzle_frame_parents;
	
	private GameObject[] m_current_puzzle_frames;	
	private int m_current_puzzle_frame_index = 0;
	
	/// <summary>
	/// Set in Awake, so the last instance to wake overwrites it.
	/// </summary>
	private static PuzzleFrameManager s_instance = null;
	
	private const string PUZZLE_FRAME_KEY = "puzzle_frame_";
	
	private void Awake()
	{
		s_instance = this;
		// One slot per parent. Slots stay null until the first set_frame call.
		m_current_puzzle_frames = new GameObject[m_puzzle_frame_parents.Length];
	}
	
	public void set_frame(int frame_id)
	{
		delete_current_puzzle_frames();
		m_current_puzzle_frame_index = frame_id;
		// frame_id must index m_puzzle_frames. The old copies are destroyed first.
		make_puzzle_frame_current(m_puzzle_frames[frame_id]);
	}
	
	private void delete_current_puzzle_frames()
	{
		foreach (GameObject puzzle_frame in m_current_puzzle_frames)
			if (puzzle_frame != null)
				Destroy(puzzle_frame);
	}
	
	private void make_puzzle_frame_current(GameObject puzzle_frame)
	{
		for (int i = 0; i < m_puzzle_frame_parents.Length; ++i)
		{
			m_current_puzzle_frames[i] = Instantiate(puzzle_frame) as GameObject;
			// Passing false keeps the prefab's local position, rotation and scale under the new
			// parent.
			m_current_puzzle_frames[i].transform.SetParent(m_puzzle_frame_parents[i], false);
		}
	}
	
	public void save_instance_data(int scene)
	{
		PlayerPrefs.SetInt(PUZZLE_FRAME_KEY + scene, m_current_puzzle_frame_index);
	}
	
	public void load_instance_data(int scene)
	{
		// With nothing saved, frame 0 is used.
		set_frame(PlayerPrefs.GetInt(PUZZLE_FRAME_KEY + scene, 0));
	}
}
