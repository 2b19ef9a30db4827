/// <summary>
/// Where buttons register their input handlers, by the button's instance id.
/// </summary>
public static class TouchStateTracker
{
    public static void register_button_with_input_delegate(int button_instance_id, InputDelegate input_delegate)
    {
    }
}
