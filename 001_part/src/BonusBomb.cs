using UnityEngine;


/// <summary>
/// A bomb that travels to a target over m_time_bomb_travels and then explodes, pushing nearby
/// bodies.
/// </summary>
public class BonusBomb : MonoBehaviour {
//==============================================================================
// Serialized
//==============================================================================
    [SerializeField] float m_time_until_explosion;
    /// <summary>
    /// Travel time in seconds; the lerp step is based on it.
    /// </summary>
    [SerializeField] float m_time_bomb_travels;
	/// <summary>
	/// Force, radius and upward lift of the explosion push.
	/// </summary>
	[SerializeField] float m_explosion_force;
	[SerializeField] float m_explosion_radius;
	[SerializeField] float m_explosion_lift;
	
//==============================================================================
// Member Vars
//==============================================================================
    private float m_lerp_factor = 0.0f;
	/// <summary>
	/// Per-update step added to m_lerp_factor, which runs from 0 toward 1 over the flight.
	/// </summary>
	private float m_lerp_delta_modifier = 0.0f;
	/// <summary>
	/// Vertical offset used to give the flight an arc.
	/// </summary>
	private float m_delta_y = 0.0f;

//==============================================================================
// Public Methods
//==============================================================================
	public void init( Vector3 target_location )
	{
	}
	
	public void update()
	{
	}
	
    public void explode()
	{
    }
}
