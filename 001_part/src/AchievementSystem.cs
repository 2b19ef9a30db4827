using UnityEngine;
using GameCircleSDK;

/// <summary>
/// Singleton that holds every achievement and passes save and load calls to them.
/// </summary>
public class AchievementSystem : MonoBehaviour  {

	/// <summary>
	/// All achievements this system saves and loads.
	/// </summary>
	Achievement[] m_achievements;

	// ===========================================================
	// --- Singelton System ------------------------------------
	// ===========================================================
	private static AchievementSystem s_instance = null;
	/// <summary>
	/// The first instance survives scene loads; duplicates destroy their GameObject. Unlike
	/// CaseStudyManager, init is not called here.
	/// </summary>
	void Awake(){
		
		if( s_instance == null ) {
			s_instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else {
			// This destroys the whole GameObject, not just the component.
			Destroy(gameObject);
		}
	}

	// ===========================================================
	// --- Public Methods --------------------------------------
	// ===========================================================
	public void init()
	{
    }
	
	public void save_instance_data( string key_prefix = null )
	{
	}

	public void quit_to_main()
	{
	}

	public void load_instance_data( string key_prefix = null )
	{
	}
}
