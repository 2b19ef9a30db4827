/// <summary>
/// Screen position of a touch or mouse press, in pixels from the bottom left.
/// </summary>
public class user_action
{
    public float x;
    public float y;

    public user_action(float new_x, float new_y)
    {
        x = new_x;
        y = new_y;
    }
}
