// The host: plays Unity's part. Loads the "Loading" scene, runs frames, then reads commands from
// standard input and prints the screen after each one.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public const float FRAME = 1f / 30f;

    public static void Main()
    {
        Scenes.register();
        Engine.load_level("Loading");
        Engine.run(0.1f);
        print_screen();
        string line;
        while (!Engine.quit_requested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            try { run_command(line); } catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is IndexOutOfRangeException) { Console.WriteLine("bad argument: " + e.Message); }
            print_screen();
        }
        Engine.quit();
    }

    // One command: wait, pause, resume, quit, or a tap: object, method, arguments
    public static void run_command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait": Engine.run(float.Parse(words[1], CultureInfo.InvariantCulture)); return;
            case "pause": Engine.pause(true); Engine.tick(FRAME); return;
            case "resume": Engine.pause(false); Engine.tick(FRAME); return;
            case "quit": Engine.quit_requested = true; return;
        }
        if (words.Length < 2) { Console.WriteLine("usage: <object> <method> [arguments…]"); return; }
        if (!tap(words[0], words[1], words[2..])) Console.WriteLine("no " + words[0] + "." + words[1] + " here");
        Engine.tick(FRAME);
    }

    // Calls the method by name on the named object's components, arguments converted to its parameters
    public static bool tap(string object_name, string method, params string[] args)
    {
        GameObject go = GameObject.Find(object_name);
        if (go == null) return false;
        foreach (Component c in go.GetComponents<Component>())
            for (Type t = c.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    // a method taking a last `ref POINTER_INFO` not given gets a tap, as Engine.send does
                    bool tap_ptr = ps.Length == args.Length + 1 && ps[args.Length].ParameterType == typeof(POINTER_INFO).MakeByRefType();
                    if (m.Name != method || (ps.Length != args.Length && !tap_ptr)) continue;
                    object[] values = new object[ps.Length];
                    for (int i = 0; i < ps.Length; ++i) values[i] = i < args.Length ? convert(args[i], ps[i].ParameterType) : new POINTER_INFO();
                    try
                    {
                        object result = m.Invoke(m.IsStatic ? null : c, values);
                        if (result is System.Collections.IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
                    }
                    catch (TargetInvocationException e) { Engine.errors.Add(e.InnerException); Debug.LogError(e.InnerException); }
                    return true;
                }
        return false;
    }

    private static object convert(string text, Type type)
    {
        if (type.IsByRef) type = type.GetElementType();
        if (type == typeof(string)) return text;
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(bool)) return bool.Parse(text);
        // A scene reference is given by the object's name
        if (typeof(Component).IsAssignableFrom(type)) return GameObject.Find(text)?.GetComponent(type);
        if (type == typeof(Vector3))
        {
            float[] p = Array.ConvertAll(text.Split(','), x => float.Parse(x, CultureInfo.InvariantCulture));
            return new Vector3(p[0], p[1], p[2]);
        }
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    // The scene's name and every active text mesh: object path and text
    public static void print_screen()
    {
        Console.WriteLine("[" + Application.loadedLevelName + "]");
        foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>())
            if (!string.IsNullOrEmpty(text.text))
                Console.WriteLine("  " + path(text.transform) + ": " + text.text.Replace("\n", " / "));
    }

    public static string path(Transform t)
    {
        return t.parent == null ? t.name : path(t.parent) + "/" + t.name;
    }
}
