using System.Text;
using UnityEngine;

/// <summary>
/// Small helpers shared by the game's scripts.
/// </summary>
public static class Utilities
{
    /// <summary>
    /// Wraps text at word boundaries so no line is longer than max_line_length (a longer word is
    /// split).
    /// </summary>
    public static string break_text(string text, int max_line_length)
    {
        StringBuilder result = new StringBuilder();
        int line_length = 0;

        foreach (string word in text.Split(' '))
        {
            string rest = word;

            if (line_length > 0 && line_length + 1 + rest.Length > max_line_length)
            {
                result.Append('\n');
                line_length = 0;
            }
            else if (line_length > 0)
            {
                result.Append(' ');
                ++line_length;
            }

            while (rest.Length > max_line_length)
            {
                result.Append(rest.Substring(0, max_line_length)).Append('\n');
                rest = rest.Substring(max_line_length);
            }

            result.Append(rest);
            line_length += rest.Length;
        }

        return result.ToString();
    }

    /// <summary>
    /// Random int from min to max, both included.
    /// </summary>
    public static int RANDOM_INT(int min, int max)
    {
        return UnityEngine.Random.Range(min, max + 1);
    }

    /// <summary>
    /// True when the pointer event completes a press on a button (a tap).
    /// </summary>
    public static bool is_action_pressed(POINTER_INFO ptr)
    {
        return ptr.evt == POINTER_INFO.INPUT_EVENT.TAP;
    }

    /// <summary>
    /// The first touch, or the held mouse button; null when nothing touches the screen.
    /// </summary>
    public static user_action get_touch_on_screen()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            return new user_action(touch.position.x, touch.position.y);
        }

        if (Input.GetMouseButton(0))
            return new user_action(Input.mousePosition.x, Input.mousePosition.y);

        return null;
    }
}
