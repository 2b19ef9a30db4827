/*
 * Throws a bomb from where it stands to a target along an arc. It explodes on arrival or when its
 * fuse runs out, pushing every rigidbody within the radius and showing an explosion effect if an
 * FXManager exists. init records the path and reports the bonus as used. update, which Unity does
 * not call on its own, moves the bomb and checks both end conditions.
 */
using UnityEngine;


public class BonusBomb : MonoBehaviour {
//==============================================================================
// Serialized
//==============================================================================
    [SerializeField] float m_time_until_explosion;
    [SerializeField] float m_time_bomb_travels;
	[SerializeField] float m_explosion_force;
	[SerializeField] float m_explosion_radius;
	[SerializeField] float m_explosion_lift;
	
//==============================================================================
// Member Vars
//==============================================================================
    private float m_lerp_factor = 0.0f;
	private float m_lerp_delta_modifier = 0.0f;
	private float m_delta_y = 0.0f;
	private Vector3 m_start_location;
	private Vector3 m_target_location;
	private float m_explosion_timer;

//==============================================================================
// Public Methods
//==============================================================================
	public void init( Vector3 target_location )
	{
		m_start_location = transform.position;
		m_target_location = target_location;
		m_lerp_factor = 0.0f;
		// Progress per second: a 2 s flight adds 0.5 per second. A nonzero rate also tells update
		// that the bomb has been thrown.
		m_lerp_delta_modifier = 1.0f / m_time_bomb_travels;
		// The arc peaks at half the distance travelled.
		m_delta_y = Vector3.Distance(m_start_location, m_target_location) * 0.5f;
		m_explosion_timer = m_time_until_explosion;
		BonusManager.get_instance().on_bonus_used(BonusManager.BonusTypes.BONUS_BOMB);
	}
	
	public void update()
	{
		// Not thrown yet.
		if (m_lerp_delta_modifier == 0.0f)
			return;

		m_lerp_factor = Mathf.Min(m_lerp_factor + m_lerp_delta_modifier * Time.deltaTime, 1.0f);
		Vector3 position = Vector3.Lerp(m_start_location, m_target_location, m_lerp_factor);
		// 4·t·(1−t) is 0 at both ends and 1 at t = 0.5, so a 10-unit throw peaks 5 units above the
		// straight line.
		position.y += m_delta_y * 4.0f * m_lerp_factor * (1.0f - m_lerp_factor);
		transform.position = position;

		m_explosion_timer -= Time.deltaTime;
		if (m_lerp_factor >= 1.0f || m_explosion_timer <= 0.0f)
			explode();
	}
	
    public void explode()
	{
		foreach (Collider hit in Physics.OverlapSphere(transform.position, m_explosion_radius))
		{
			if (hit.attachedRigidbody != null)
				hit.attachedRigidbody.AddExplosionForce(m_explosion_force, transform.position, m_explosion_radius, m_explosion_lift, ForceMode.VelocityChange);
		}

		FXManager fx_mgr = FindObjectOfType<FXManager>();
		if (fx_mgr != null)
			fx_mgr.activate_fx(FXManager.FXTypes.FX_EXPLOSION, transform.position);

		// Destroy takes effect at the end of the frame; zeroing the rate makes any update called
		// before then return at once.
		m_lerp_delta_modifier = 0.0f;
		Destroy(gameObject);
    }
}
