/*
 * Abstract base for achievements: subclasses supply setup, completion, saving, loading and quit
 * handling, while m_achieved marks completion and load_completed_icon shows the unlocked
 * description.
 */
using UnityEngine;

public abstract class Achievement : MonoBehaviour {

	[SerializeField] protected string m_name;
	[SerializeField] protected string m_game_circle_id;
	[SerializeField] protected string m_locked_description;
	[SerializeField] protected string m_unlocked_description;

	protected bool m_achieved;
	
	protected abstract void init();
	protected abstract void on_complete();
	public abstract void save_instance_data( string key_prefix = null );	
	public abstract void load_instance_data( string key_prefix = null );	
	public abstract void on_application_quit();
	
	/// <summary>
	/// Needs a TextMesh on the same GameObject; its text is replaced with the unlocked description.
	/// </summary>
	protected void load_completed_icon(){
		GetComponent<TextMesh>().text = m_unlocked_description;
    }
}
