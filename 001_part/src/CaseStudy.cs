using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// One A/B test: names the study, where its result is stored, and which platforms it applies to.
/// </summary>
public class CaseStudy : MonoBehaviour {
// ===========================================================
// --- Serializable Fields ---------------------------------
// ===========================================================
	[SerializeField] string m_case_study_name;
	/// <summary>
	/// Key under which the chosen case is reported to analytics.
	/// </summary>
	[SerializeField] string m_metrics_key;
	/// <summary>
	/// Player-preferences key that keeps a player in the same case across sessions.
	/// </summary>
	[SerializeField] string m_player_pref_key;
	/// <summary>
	/// Platforms the study runs on; Amazon is selected by the separate flag below.
	/// </summary>
	[SerializeField] Platform[] m_affected_platforms;
	[SerializeField] bool m_affects_amazon;

// ===========================================================
// --- Helpers ---------------------------------------------
// ===========================================================

	List<Case> m_all_cases;
	/// <summary>
	/// The case chosen for this player; null until one is loaded or generated.
	/// </summary>
	Case m_my_case;
	/// <summary>
	/// Stays false until the saved case has been read, so a new case is not rolled over an existing
	/// one.
	/// </summary>
	bool m_loaded_profile_case = false;

// ===========================================================
// --- Events ---------------------------------------------
// =========================================================== 

	public static event System.Action<string, string> on_new_ab_case_event;


// ===========================================================
// --- Public Methods --------------------------------------
// ===========================================================

	public void init(){
	}
	
// ===========================================================
// --- Private Methods --------------------------------------
// ===========================================================
	void send_event(){
	}
	
	void generate_new_profile_case(){
	}
	
	public virtual void patch_code(){
	}
}
