// Stand-in for EZ GUI's SpriteBase: a sprite's size, colour and visibility (hiding turns its Renderer off).
using UnityEngine;

public class SpriteBase : MonoBehaviour
{
    public float width;
    public float height;
    public Color color = Color.white;

    public void SetColor(Color c)
    {
        color = c;
    }

    public void Hide(bool hide)
    {
        Renderer sprite_renderer = GetComponent<Renderer>();
        if (sprite_renderer != null)
            sprite_renderer.enabled = !hide;
    }

    protected virtual void OnEnable()
    {
    }

    public virtual void OnDestroy()
    {
    }
}
