using UnityEngine;
using Soomla;


/// <summary>
/// Prize-claw version of the manager; its events are handled in on_case_study_event.
/// </summary>
public class CaseStudyManagerPrizeClaw : CaseStudyManager {
// ===========================================================
// --- Public Methods --------------------------------------
// ===========================================================
	protected override void init(){
    }
	
	void pass_cases_to_metrics_manager() {
	}
	
	protected override void on_case_study_event( string event_name, string parameter ) 
    {
	}
	
}
