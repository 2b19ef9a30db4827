/*
 * Sends each study's chosen case to Flurry as an event named by the study's metrics key, with the
 * case value under "case".
 */
using UnityEngine;
using Soomla;
using System.Collections.Generic;
using FlurryV4UnityBridge;


public class CaseStudyManagerPrizeClaw : CaseStudyManager {
// ===========================================================
// --- Public Methods --------------------------------------
// ===========================================================
	protected override void init(){
		// Subscribes before base.init runs the studies, because each study raises its event inside
		// its own init.
		pass_cases_to_metrics_manager();
		base.init();
    }
	
	// Every case a study sends goes on to analytics.
	void pass_cases_to_metrics_manager() {
		CaseStudy.on_new_ab_case_event += on_case_study_event;
	}
	
	protected override void on_case_study_event( string event_name, string parameter ) 
    {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add( "case", parameter );
		FlurryAnalytics.LogEvent( event_name, parameters );
	}
	
}
