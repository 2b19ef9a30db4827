/*
 * Places the device in one case of an A/B study and keeps it in PlayerPrefs, so later launches
 * reuse it. init gathers the child cases and stops if this device is not covered. It then reloads
 * or rolls the case, runs patch_code for subclasses, and raises a static event with the metrics
 * key and the case value.
 */
using UnityEngine;
using System.Collections.Generic;


public class CaseStudy : MonoBehaviour {
// ===========================================================
// --- Serializable Fields ---------------------------------
// ===========================================================
	[SerializeField] string m_case_study_name;
	[SerializeField] string m_metrics_key;
	[SerializeField] string m_player_pref_key;
	[SerializeField] Platform[] m_affected_platforms;
	[SerializeField] bool m_affects_amazon;

// ===========================================================
// --- Helpers ---------------------------------------------
// ===========================================================

	List<Case> m_all_cases;
	Case m_my_case;
	bool m_loaded_profile_case = false;

// ===========================================================
// --- Events ---------------------------------------------
// =========================================================== 

	public static event System.Action<string, string> on_new_ab_case_event;


// ===========================================================
// --- Public Methods --------------------------------------
// ===========================================================

	public void init(){
		m_all_cases = new List<Case>( GetComponentsInChildren<Case>( true ) );

		// Amazon devices run the Android build; the study's own flag decides for them.
		Platform platform = ( Application.platform == RuntimePlatform.IPhonePlayer ) ? Platform.IPHONE : Platform.ANDROID;
		// Any runtime other than iPhone counts as Android, the editor included.
		bool affected = SystemInfo.deviceModel.StartsWith( "Amazon" ) ? m_affects_amazon :
							System.Array.IndexOf( m_affected_platforms, platform ) >= 0;
		if( !affected )
			return;

		// A missing key reads as -1, which finds no case unless some case's id is -1.
		int saved_id = PlayerPrefs.GetInt( m_player_pref_key, -1 );
		m_my_case = m_all_cases.Find( c => c.m_playerpref_id == saved_id );
		m_loaded_profile_case = ( m_my_case != null );

		if( !m_loaded_profile_case )
			generate_new_profile_case();

		patch_code();
		send_event();
	}
	
// ===========================================================
// --- Private Methods --------------------------------------
// ===========================================================
	void send_event(){
		if( on_new_ab_case_event != null )
			on_new_ab_case_event( m_metrics_key, m_my_case.m_metrics_value );
	}
	
	// Each case's m_proc_chance is its share of the roll.
	void generate_new_profile_case(){
		int total_chance = 0;
		foreach( Case a_case in m_all_cases )
			total_chance += a_case.m_proc_chance;

		// Chances of 30 and 70 give a roll from 0 to 99: a roll of 29 picks the first case, 30
		// picks the second. Zero-chance cases are skipped; if all chances are 0, the loop ends on
		// the last case.
		int roll = Random.Range( 0, total_chance );
		foreach( Case a_case in m_all_cases ) {
			m_my_case = a_case;
			roll -= a_case.m_proc_chance;
			if( roll < 0 )
				break;
		}

		// Saved at once, so the next launch reloads this case.
		PlayerPrefs.SetInt( m_player_pref_key, m_my_case.m_playerpref_id );
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Called after the case is set; the base does nothing.
	/// </summary>
	public virtual void patch_code(){
	}
}
