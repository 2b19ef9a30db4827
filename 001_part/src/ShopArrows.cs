/*
 * Blinks the shop's arrows in repeating bursts and scrolls this object between fixed y positions.
 * Each burst is m_num_blink_times blinks of one period, followed by a rest of
 * m_arrow_wait_to_return, then the clock restarts. move_list_up and move_list_down step a clamped
 * index and start a lerp coroutine, and steps are ignored while one is running.
 */
using System.Collections;
using UnityEngine;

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
	
	private float blinks_phase;
	private float blink_phase;
	
	private bool m_scroll_to_position_lerped_locked;
	private int m_scroll_index;
		
	private const float SCROLL_LERP_SPEED = 8.0f;
		
	private void Start()
	{
		begin_time_stamp = Time.time;
	}
	
    private void Update()
    {
		time_since_began = Time.time - begin_time_stamp;
		float blinks_duration = m_num_blink_times * m_arrow_blink_period;
		// Example: 3 blinks of 1 s plus a 2 s rest gives a 5 s cycle, so the phase reaches 1 at 5
		// s.
		blinks_phase = time_since_began / (blinks_duration + m_arrow_wait_to_return);
		if (blinks_phase >= 1.0f)
		{
			// the arrows rest, then blink again
			begin_time_stamp = Time.time;
			time_since_began = 0;
		}
		
		// each blink of the period shows for m_arrow_blink_time, fading in and out
		float alpha = 0;
		blink_phase = Mathf.Repeat(time_since_began, m_arrow_blink_period);
		if (time_since_began < blinks_duration && blink_phase < m_arrow_blink_time)
			alpha = Mathf.Clamp01(Mathf.Min(blink_phase, m_arrow_blink_time - blink_phase) / m_arrow_blink_fade_time);
		
		foreach (GameObject arrow in m_arrows)
		{
			// Arrows with zero alpha are deactivated, not just made transparent.
			arrow.SetActive(alpha > 0);
			arrow.GetComponent<SpriteBase>().SetColor(new Color(1.0f, 1.0f, 1.0f, alpha));
		}
    }
	
	public void move_list_down()
	{
		move_list(1);
	}
	
	public void move_list_up()
	{
		move_list(-1);
	}
	
	private void move_list(int direction)
	{
		if (m_scroll_to_position_lerped_locked)
			return;
		
		// Clamped to the ends, so stepping past the first or last location stays there.
		m_scroll_index = Mathf.Clamp(m_scroll_index + direction, 0, m_scroll_locations.Length - 1);
		StartCoroutine(lerp_list_to(m_scroll_locations[m_scroll_index]));
	}
	
	private IEnumerator lerp_list_to(float location)
	{
		m_scroll_to_position_lerped_locked = true;
		Vector3 target = new Vector3(transform.localPosition.x, location, transform.localPosition.z);
		
		while (Vector3.Distance(transform.localPosition, target) > 0.01f)
		{
			// Covers 8 × deltaTime of the remaining distance each frame, about 13% at 60 fps. The
			// loop stops within 0.01, then snaps to the target.
			transform.localPosition = Vector3.Lerp(transform.localPosition, target, SCROLL_LERP_SPEED * Time.deltaTime);
			yield return null;
		}
		
		transform.localPosition = target;
		m_scroll_to_position_lerped_locked = false;
	}
}
