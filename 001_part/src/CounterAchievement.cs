/*
 * Achievement that completes once a counter reaches m_target_progress. Progress is clamped at the
 * target, and both the count and the completion flag are saved in PlayerPrefs under the prefix
 * plus the name.
 */
using UnityEngine;

public abstract class CounterAchievement : Achievement {

	[SerializeField] protected int m_target_progress;
	
	protected int m_current_progress = 0;

	protected void update_counter_progress( int amount ){
		// An achievement destroyed with its scene may still be registered with a static event.
		if( m_achieved || this == null )
			return;

		// With a target of 10 and progress of 8, adding 5 stores 10 and completes; any later call
		// returns early.
		m_current_progress = Mathf.Min( m_current_progress + amount, m_target_progress );

		if( m_current_progress >= m_target_progress ) {
			m_achieved = true;
			load_completed_icon();
			on_complete();
		}
	}

	public override void save_instance_data( string key_prefix = null ){
		// A null prefix concatenates as empty, so the keys are just the name plus the suffix.
		PlayerPrefs.SetInt( key_prefix + m_name + "_progress", m_current_progress );
		PlayerPrefs.SetInt( key_prefix + m_name + "_achieved", m_achieved ? 1 : 0 );
	}

	public override void load_instance_data( string key_prefix = null ){
		m_current_progress = PlayerPrefs.GetInt( key_prefix + m_name + "_progress", 0 );
		m_achieved = PlayerPrefs.GetInt( key_prefix + m_name + "_achieved", 0 ) != 0;

		if( m_achieved )
			load_completed_icon();
	}
}
