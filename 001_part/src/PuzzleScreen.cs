/*
 * Screen listing how many times each puzzle has been completed. init stores the manager, hooks
 * every child control's input and fills the counts; update refreshes them.
 */
using UnityEngine;

public class PuzzleScreen : MonoBehaviour 
{		
	private const float DRAG_THRESHOLD = 50f;
	
	[SerializeField] private TextMesh[] m_times_puzzle_completed_text_meshes;
	
	private PuzzleManager m_puzzle_mgr;
	
	private static PuzzleScreen s_instance = null;
	
	private void Awake()
	{
		// The first instance is kept; any later one only logs an error.
		if(s_instance == null)
			s_instance = this;
		else
			Debug.LogError("ERROR: A second PuzzleScreen shouldn't exist, check Start scene");
	}
	
	public void init(PuzzleManager puzzle_manager)
	{		
		m_puzzle_mgr = puzzle_manager;
		foreach (AutoSpriteControlBase control in GetComponentsInChildren<AutoSpriteControlBase>(true))
			control.AddInputDelegate(on_input);
		update();
	}
	
	public void on_input(ref POINTER_INFO ptr)
	{
		bool released = ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF;
		// A release within 50 units of the press point becomes a TAP. Because ptr is passed by
		// ref, later handlers see the changed event.
		if (released && (ptr.devicePos - ptr.origPos).magnitude < DRAG_THRESHOLD)
			ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
	}
	
	public void update()
	{
		for (int i = 0; i < m_times_puzzle_completed_text_meshes.Length; ++i)
			m_times_puzzle_completed_text_meshes[i].text = m_puzzle_mgr.get_times_puzzle_completed(i).ToString();
	}
}
