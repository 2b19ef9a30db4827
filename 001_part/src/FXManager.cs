using UnityEngine;


/// <summary>
/// Plays the particle effects named in FXTypes, each backed by a serialized GameObject.
/// </summary>
public class FXManager : MonoBehaviour {
//==============================================================================
// Constants
//==============================================================================
	public enum FXTypes {
		/// <summary>
		/// FX_NONE is -1 so that FX_PUZZLE starts at 0, letting each real type index the per-effect
		/// arrays.
		/// </summary>
		FX_NONE = -1,
		FX_PUZZLE,
		FX_LEVEL_UP,
		FX_COIN_COLLECTED,
		FX_ITEM_COLLECTED,
		FX_SPECIAL_ITEM,
		FX_EXPLOSION,
		FX_HEAVY_PICKUP,
		FX_VERY_HEAVY_PICKUP,
		
		/// <summary>
		/// Count of the real types, since the list starts at 0; keep it last so it stays the array
		/// length.
		/// </summary>
		NUM_FX_TYPES,
	}

//==============================================================================
// Serialized Vars
//==============================================================================
	[SerializeField] private GameObject m_puzzle_fx = null;
	/// <summary>
	/// These slots pair one-to-one with FXTypes; a new type needs a new slot here and an entry
	/// before NUM_FX_TYPES.
	/// </summary>
	[SerializeField] private GameObject m_level_fx = null;
	[SerializeField] private GameObject m_item_collected_fx = null;
	[SerializeField] private GameObject m_coin_collected_fx = null;
	[SerializeField] private GameObject m_special_item_fx = null;
	[SerializeField] private GameObject m_explosion_fx = null;
	[SerializeField] private GameObject m_heavy_pickup_fx = null;
	[SerializeField] private GameObject m_very_heavy_pickup_fx = null;
	
	/// <summary>
	/// Default spawn point for effects placed without a position.
	/// </summary>
	[SerializeField] private Transform m_center_position = null;
	/// <summary>
	/// Spawn point used for collection effects.
	/// </summary>
	[SerializeField] private Transform m_item_collected_position = null;
	
//==============================================================================
// Member Vars
//==============================================================================
	private ParticleEmitter[] m_fx_array = null;
	/// <summary>
	/// Emission defaults kept per type so that a one-off override can be undone afterwards.
	/// </summary>
	private float[] m_default_min_emission = null;
	private float[] m_default_max_emission = null;
	/// <summary>
	/// Lifetime per type; it only applies where the matching m_uses_time_to_live entry is true.
	/// </summary>
	private float[] m_time_to_live = null;
	private bool[] m_uses_time_to_live = null;
	
//==============================================================================
// Singleton System
//==============================================================================
	private static FXManager s_instance = null;

//==============================================================================
// Unity Methods
//==============================================================================
	public void Awake()
	{
		s_instance = this;
	}

//------------------------------------------------------------------------------
	public void init()
	{
		// In FXTypes order
		GameObject[] fx_objects = { m_puzzle_fx, m_level_fx, m_coin_collected_fx, m_item_collected_fx, m_special_item_fx,
									m_explosion_fx, m_heavy_pickup_fx, m_very_heavy_pickup_fx };
		int count = (int)FXTypes.NUM_FX_TYPES;
		m_fx_array = new ParticleEmitter[count];
		m_default_min_emission = new float[count];
		m_default_max_emission = new float[count];
		m_time_to_live = new float[count];
		m_uses_time_to_live = new bool[count];
		for (int i = 0; i < count; ++i)
		{
			m_fx_array[i] = fx_objects[i].GetComponent<ParticleEmitter>();
			m_default_min_emission[i] = m_fx_array[i].minEmission;
			m_default_max_emission[i] = m_fx_array[i].maxEmission;
			m_fx_array[i].emit = false;
		}
	}

//------------------------------------------------------------------------------
	public void update()
	{
		for (int i = 0; i < m_fx_array.Length; ++i)
		{
			if (!m_uses_time_to_live[i])
				continue;
			m_time_to_live[i] -= Time.deltaTime;
			if (m_time_to_live[i] <= 0.0f)
				enable_fx((FXTypes)i, false);
		}
	}

//==============================================================================
// Public Methods
//==============================================================================

/// <summary>
/// Activates the effect but does not attach it to any object
/// </summary>
/// <param name="fx_type">Fx_type.</param>
/// <param name="time_to_live">Time to live.</param>
/// <param name="override_min_emission">Override min emission.</param>
/// <param name="override_max_emission">Override max emission.</param>
	public void activate_fx(FXTypes fx_type, float time_to_live = 0.0f, float override_min_emission = 0.0f, float override_max_emission = 0.0f)
	{
		bool is_collection = fx_type == FXTypes.FX_COIN_COLLECTED || fx_type == FXTypes.FX_ITEM_COLLECTED;
		activate_fx(fx_type, (is_collection ? m_item_collected_position : m_center_position).position, time_to_live, override_min_emission, override_max_emission);
	}
	
/// <summary>
/// Activates the effect at a specific place but does not attach it to any object
/// </summary>
/// <param name="fx_type">Fx_type.</param>
/// <param name="position">Position.</param>
/// <param name="time_to_live">Time to live.</param>
/// <param name="override_min_emission">Override min emission.</param>
/// <param name="override_max_emission">Override max emission.</param>
	public void activate_fx(FXTypes fx_type, Vector3 position, float time_to_live = 0.0f, float override_min_emission = 0.0f, float override_max_emission = 0.0f)
	{
		m_fx_array[(int)fx_type].transform.position = position;
		enable_fx(fx_type, true, time_to_live, override_min_emission, override_max_emission);
	}
	
/// <summary>
/// Clones and activates the fx.
/// Typically used when overriding defaults or attaching to objects.
/// </summary>
/// <param name="fx_type">Fx_type.</param>
/// <param name="position">Position.</param>
	public void clone_and_activate_fx(FXTypes fx_type, Vector3 position)
	{
		ParticleEmitter fx = m_fx_array[(int)fx_type];
		GameObject fx_obj_clone = Instantiate(fx.gameObject, position, fx.transform.rotation) as GameObject;
		enable_fx_clone(fx_obj_clone);
		// Gone once its last particles are
		Destroy(fx_obj_clone, fx.maxEnergy);
	}

/// <summary>
/// Attaches active fx to object
/// Object must call this in the update method
/// </summary>
/// <param name="attach_to_object">Attach to object.</param>
	public void activate_fx(FXTypes fx_type, Transform attach_to_object)
	{
		// Lives one frame past each call, so it stops when the object stops calling
		m_fx_array[(int)fx_type].transform.position = attach_to_object.position;
		enable_fx(fx_type, true, Time.deltaTime * 2.0f);
	}

//==============================================================================
// Private Methods
//==============================================================================

	private void enable_fx(FXTypes fx_type, bool on_off = true, float override_time_to_live = 0.0f, float override_min_emission = 0.0f, float override_max_emission = 0.0f)
	{
		int i = (int)fx_type;
		ParticleEmitter fx = m_fx_array[i];
		fx.emit = on_off;
		fx.minEmission = override_min_emission > 0.0f ? override_min_emission : m_default_min_emission[i];
		fx.maxEmission = override_max_emission > 0.0f ? override_max_emission : m_default_max_emission[i];
		m_uses_time_to_live[i] = on_off && override_time_to_live > 0.0f;
		m_time_to_live[i] = override_time_to_live;
	}
	
	/// <summary>
	/// Turns a cloned effect on or off without touching the shared instance in m_fx_array.
	/// </summary>
	private void enable_fx_clone(GameObject fx_obj_clone, bool on_off = true)
	{
		fx_obj_clone.GetComponent<ParticleEmitter>().emit = on_off;
	}
}
