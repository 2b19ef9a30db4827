/*
 * Runs one promotional button: on a press it either launches the rate-us prompt or opens the
 * like-us page. It then tells LinkBtnManager, which grants the reward and records the use, and
 * hides itself.
 */
using UnityEngine;

public class LinkBtn : MonoBehaviour
{
    public enum LinkBtnBehavior
    {
        RATE_US,
        LIKE_US,
        NONE,
    }

    private const string LIKE_US_URL = "http://social.example/pages/example-studio";

    [SerializeField] private string m_identifier;
    [SerializeField] private float m_priority;
    [SerializeField] private int m_consumables_rewarded;
    [SerializeField] private LinkBtnBehavior m_behavior;

    private LinkBtnManager m_link_button_mgr;

    public LinkBtnBehavior Behavior
    {
        get { return m_behavior; }
    }

    public int Consumables
    {
        get { return m_consumables_rewarded; }
    }

    public string Identifier
    {
        get { return m_identifier; }
    }

    public float Priority
    {
        get { return m_priority; }
    }

    public void Start()
    {
        // The manager is looked up once here, so a press before Start has run has no manager to
        // report to.
        m_link_button_mgr = FindObjectOfType<LinkBtnManager>();
    }

    private void go_to_URL()
    {
        if (m_behavior == LinkBtnBehavior.RATE_US)
        {
            GCAppRating app_rating = new GCAppRating();
            app_rating.AlwaysLink = false;
            app_rating.AlwaysLaunchRating = false;
            app_rating.launchRateUs();
        }
        else
        {
            Application.OpenURL(LIKE_US_URL);
        }
    }

    public void link_button_used(ref POINTER_INFO ptr)
    {
        // Any pointer event other than the press action is ignored.
        if (!Utilities.is_action_pressed(ptr))
            return;

        go_to_URL();

        // The manager hides all link buttons and credits the reward when the identifier matches
        // its first entry.
        m_link_button_mgr.link_button_used(m_identifier);

        gameObject.SetActive(false);
    }
}
