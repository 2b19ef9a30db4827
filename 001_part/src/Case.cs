/*
 * One weighted case of a study, with its saved id and metrics value.
 */
using UnityEngine;

public class Case : MonoBehaviour {
	[SerializeField] public string m_parameter_name;
	[SerializeField] public string m_metrics_value;
	[SerializeField] public int m_playerpref_id;
	[SerializeField] public int m_proc_chance;
}
