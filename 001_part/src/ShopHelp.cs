/*
 * Shows a help text box for m_time_to_live seconds. showHelp is ignored while the box is shown.
 * hideHelp, whether called by hand or by the timer, cancels any pending timer and allows the next
 * showing.
 */
using UnityEngine;

public class ShopHelp : MonoBehaviour
{
	[SerializeField] private GameObject m_text_box;
	[SerializeField] private string m_help_text;	
	[SerializeField] private float m_time_to_live;
	
	private TextMesh m_textMesh;
	private ForceDeactivate m_forceDeactivate;
	
	private bool m_canShow = true;
	private bool m_showing = false;
	
	public void init()
	{
		m_textMesh = m_text_box.GetComponentInChildren<TextMesh>();
		m_textMesh.text = m_help_text;
		m_text_box.SetActive(false);
	}
	
	public void showHelp() 
	{
		if (!m_canShow)
			return;
		
		m_canShow = false;
		m_showing = true;
		m_text_box.SetActive(true);
		// Invoke calls hideHelp by name after the delay.
		Invoke("hideHelp", m_time_to_live);
	}
	
	public void hideHelp() 
	{
		if (!m_showing)
			return;
		
		// Cancels the pending timer, so an early hide is not followed by a second hide later.
		CancelInvoke("hideHelp");
		m_showing = false;
		m_canShow = true;
		m_text_box.SetActive(false);
	}	
}
