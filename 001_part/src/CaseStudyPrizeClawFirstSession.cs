/*
 * A case study with an extra inspector-set first-session grab count.
 */
using UnityEngine;


public class CaseStudyPrizeClawFirstSession : CaseStudy {
	[SerializeField] int m_first_session_grabs_definition;
}
