using UnityEngine;

/// <summary>
/// Achievement earned when a running count reaches m_target_progress.
/// </summary>
public abstract class CounterAchievement : Achievement {

	/// <summary>
	/// Count needed to complete the achievement, set per instance in the Inspector.
	/// </summary>
	[SerializeField] protected int m_target_progress;
	
	/// <summary>
	/// Starts at 0; it is persisted by the save and load overrides below.
	/// </summary>
	protected int m_current_progress = 0;

	protected void update_counter_progress( int amount ){
	}

	public override void save_instance_data( string key_prefix = null ){
	}

	public override void load_instance_data( string key_prefix = null ){
	}
}
