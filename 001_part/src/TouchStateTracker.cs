using System.Collections.Generic;

/// <summary>
/// Remembers which input handler belongs to which button, by the button's instance id.
/// </summary>
public static class TouchStateTracker
{
    private static Dictionary<int, InputDelegate> s_input_delegates = new Dictionary<int, InputDelegate>();

    /// <summary>
    /// A later registration for the same button replaces the earlier one.
    /// </summary>
    public static void register_button_with_input_delegate(int button_instance_id, InputDelegate input_delegate)
    {
        s_input_delegates[button_instance_id] = input_delegate;
    }
}
