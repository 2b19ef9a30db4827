using UnityEngine;

/// <summary>
/// Blinking arrows that hint the shop list can scroll.
/// </summary>
public class ShopArrows : MonoBehaviour
{
    [SerializeField] private GameObject[] m_arrows;
	
	[SerializeField] private float[] m_scroll_locations;
	[SerializeField] private int m_num_blink_times;
	[SerializeField] private float m_arrow_blink_time;
	[SerializeField] private float m_arrow_blink_fade_time;
	[SerializeField] private float m_arrow_blink_period;
	[SerializeField] private float m_arrow_wait_to_return;

	
	private float begin_time_stamp;
    private float time_since_began;
	
	/// <summary>
	/// The first value tracks the whole blink sequence, the second a single blink.
	/// </summary>
	private float blinks_phase;
	private float blink_phase;
	
	/// <summary>
	/// While set, the list is being lerped to a scroll location.
	/// </summary>
	private bool m_scroll_to_position_lerped_locked;
		
	private void Start()
	{
	}
	
    private void Update()
    {
    }
	
	public void move_list_down()
	{
	}
	
	public void move_list_up()
	{
	}
}
