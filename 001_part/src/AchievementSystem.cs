/*
 * Keeps one persistent instance that collects every Achievement under it, inactive ones included,
 * sets each up and loads its saved state, then saves on request and passes the quit notice to
 * each. init must run before the save, load or quit calls, since each of them loops over
 * m_achievements, which init fills.
 */
using UnityEngine;
using GameCircleSDK;

public class AchievementSystem : MonoBehaviour  {

	Achievement[] m_achievements;

	// ===========================================================
	// --- Singelton System ------------------------------------
	// ===========================================================
	private static AchievementSystem s_instance = null;
	void Awake(){
		
		// The first instance survives scene loads; any later copy destroys its own GameObject, so
		// only one keeps running.
		if( s_instance == null ) {
			s_instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else {
			Destroy(gameObject);
		}
	}

	// ===========================================================
	// --- Public Methods --------------------------------------
	// ===========================================================
	public void init()
	{
		m_achievements = GetComponentsInChildren<Achievement>( true );

		// init is protected: reached by message, as Unity sends it.
		foreach( Achievement achievement in m_achievements )
			achievement.SendMessage( "init" );

		load_instance_data();
    }
	
	public void save_instance_data( string key_prefix = null )
	{
		foreach( Achievement achievement in m_achievements )
			achievement.save_instance_data( key_prefix );
	}

	public void quit_to_main()
	{
		save_instance_data();
	}

	public void load_instance_data( string key_prefix = null )
	{
		foreach( Achievement achievement in m_achievements )
			achievement.load_instance_data( key_prefix );
	}

	void OnApplicationQuit()
	{
		foreach( Achievement achievement in m_achievements )
			achievement.on_application_quit();
	}
}
