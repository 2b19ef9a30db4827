// Test helpers: a fresh game as the host starts it, frames, taps and what the screen shows.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>Empty prefs, nothing in the scene, the player's singleton forgotten.</summary>
    public static void fresh()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "claw_tests_prefs.txt"));
        PlayerPrefs.DeleteAll();
        restart();
    }

    /// <summary>The game starts again on what was saved: the process's singletons are gone.</summary>
    public static void restart()
    {
        Engine.reset();
        foreach (Type t in typeof(Player).Assembly.GetTypes())
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
                if (f.Name == "s_instance" && !f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters) f.SetValue(null, null);
        Scenes.register();
    }

    public static void load(string scene, float seconds = 0.1f)
    {
        Engine.load_level(scene);
        Engine.run(seconds);
    }

    public static void tap(string obj, string method, params string[] args)
    {
        Assert.True(Program.tap(obj, method, args), "no " + obj + "." + method);
        Engine.tick(Program.FRAME);
    }

    public static string text(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no text " + path);
        return go.GetComponent<TextMesh>().text;
    }

    public static T field<T>(object target, string name)
    {
        return (T)Scenes.field(target.GetType(), name).GetValue(target);
    }

    public static void no_errors() { Assert.Empty(Engine.errors); }
}
