// Stand-in for EZ GUI's PackedSprite: a sprite that keeps its current frame name and animation.
public class PackedSprite : SpriteBase
{
    private string m_sprite_name = "";
    private string m_animation = "";

    public string Name
    {
        get { return m_sprite_name; }
    }

    public void SetSprite(string sprite_name)
    {
        m_sprite_name = sprite_name;
    }

    public void SetAnimation(string animation)
    {
        m_animation = animation;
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
