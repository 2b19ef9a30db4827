// Stand-in for EZ GUI's UIProgressBar: keeps its fill value, clamped to 0..1.
using UnityEngine;

public class UIProgressBar : AutoSpriteControlBase
{
    private float m_value;

    public float value
    {
        get { return m_value; }
        set { m_value = Mathf.Clamp01(value); }
    }
}
