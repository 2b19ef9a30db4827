/*
 * Abstract persistent singleton that finds every CaseStudy under it, inactive ones included, and
 * runs each study's init when the first instance wakes. Subclasses override init for their own
 * setup and on_case_study_event to handle what studies report. Duplicate instances destroy
 * themselves before any setup.
 */
using UnityEngine;

public abstract class CaseStudyManager : MonoBehaviour {
// ===========================================================
// --- Serializable Fields ---------------------------------
// ===========================================================
	protected CaseStudy[] m_all_case_studies = null;

	protected bool m_loaded_case_study_manager = false;

// ===========================================================
// --- Event Functions ---------------------------------------
// ===========================================================
	protected abstract void on_case_study_event(string event_name, string parameter);
	
// ===========================================================
// --- Singelton System ------------------------------------
// ===========================================================
	protected static CaseStudyManager s_instance = null;
	void Awake(){
		if( s_instance == null ) {
			s_instance = this;
			DontDestroyOnLoad(s_instance.gameObject);
			// Setup runs inside Awake, so the studies are assigned before Start runs on objects in
			// the same scene.
			init();
		}
		else {
			Destroy(this.gameObject);
		}
	}

// ===========================================================
// --- Public Methods --------------------------------------
// ===========================================================
	protected virtual void init(){
		load_case_study_manager();
	}
	
	protected void load_case_study_manager()
	{
		m_all_case_studies = GetComponentsInChildren<CaseStudy>( true );

		foreach( CaseStudy case_study in m_all_case_studies )
			case_study.init();

		// Set only after every study's init has returned.
		m_loaded_case_study_manager = true;
	}
}
