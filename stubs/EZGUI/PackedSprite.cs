// Stand-in for EZ GUI's PackedSprite: a sprite that keeps its current frame name.
public class PackedSprite : SpriteBase
{
    private string m_sprite_name = "";

    public string Name
    {
        get { return m_sprite_name; }
    }

    public void SetSprite(string sprite_name)
    {
        m_sprite_name = sprite_name;
    }

    /// <summary>Nothing is drawn, so there is no animation to play.</summary>
    public void SetAnimation(string animation)
    {
    }

    public void ResizeWidth(float w)
    {
        width = w;
    }

    public void ResizeHeight(float h)
    {
        height = h;
    }
}
