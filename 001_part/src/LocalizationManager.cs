using System.Collections.Generic;

/// <summary>
/// Gives the texts that hold a variable, with the variable replaced by its value.
/// </summary>
public class LocalizationManager
{
    private static LocalizationManager s_instance = null;

    private Dictionary<string, string> m_variable_texts;

    public static LocalizationManager get_instance()
    {
        if (s_instance == null)
            s_instance = new LocalizationManager();

        return s_instance;
    }

    private LocalizationManager()
    {
        m_variable_texts = new Dictionary<string, string>();
        m_variable_texts["$VAR_NUMBER"] = "LEVEL $VAR_NUMBER";
    }

    /// <summary>
    /// The text that belongs to variable with value put in its place; the value alone when the
    /// variable has no text.
    /// </summary>
    public string get_text_by_variable(string variable, string value)
    {
        string text;

        if (!m_variable_texts.TryGetValue(variable, out text))
            return value;

        return text.Replace(variable, value);
    }
}
