// Stand-in for EZ GUI's UIRenderer: the alpha of a UI object's drawn layer;
// a UIPanel sets it to 1 when it comes in and to 0 when it goes out.
using UnityEngine;

public class UIRenderer : MonoBehaviour
{
    public class Layer
    {
        private float m_alpha = 1f;

        public float alpha
        {
            get { return m_alpha; }
            set { m_alpha = value; }
        }
    }

    private Layer[] m_layers = { new Layer() };

    public Layer this[int index]
    {
        get { return m_layers[index]; }
    }

    internal void set_alpha(float alpha)
    {
        foreach (Layer layer in m_layers)
            layer.alpha = alpha;
    }
}
