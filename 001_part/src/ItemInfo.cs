/*
 * Shows upgrade ranks as text: each setter writes "RANK " followed by the number into its own
 * serialized TextMesh, so a rank of 3 reads "RANK 3".
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour
{
    /// <summary>
    /// Shared by all six setters, so changing it changes every rank label.
    /// </summary>
    private const string RANK_PREFIX = "RANK ";

    [SerializeField] private TextMesh m_strength_text;
    [SerializeField] private TextMesh m_coin_increase_text;
    [SerializeField] private TextMesh m_stability_text;
    [SerializeField] private TextMesh m_accuracy_text;
    [SerializeField] private TextMesh m_xp_increase_text;
    [SerializeField] private TextMesh m_energy_regen_text;
    
    public void set_strength_text(int rank)
    {
        m_strength_text.text = RANK_PREFIX + rank;
    }

    public void set_coin_increase_text(int rank)
    {
        m_coin_increase_text.text = RANK_PREFIX + rank;
    }

    public void set_stability_text(int rank)
    {
        m_stability_text.text = RANK_PREFIX + rank;
    }

    public void set_accuracy_text(int rank)
    {
        m_accuracy_text.text = RANK_PREFIX + rank;
    }

    public void set_xp_increase_text(int rank)
    {
        m_xp_increase_text.text = RANK_PREFIX + rank;
    }

    public void set_energy_regen_text(int rank)
    {
        m_energy_regen_text.text = RANK_PREFIX + rank;
    }
    
}
