using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads assets from the Resources folder next to the program, as Unity's Resources.Load: the path
/// is given without its file extension. Text files come back as TextAsset; a missing asset is null.
/// </summary>
public static class ResourceLoader
{
    private const string RESOURCES_FOLDER = "Resources";

    public static T load<T>(string path) where T : UnityEngine.Object
    {
        return Load(PackageType.General, "", path) as T;
    }

    public static UnityEngine.Object Load(PackageType package_type, string folder, string name)
    {
        string relative_path = (folder.Length > 0) ? folder + "/" + name : name;
        string full_path = Path.Combine(AppContext.BaseDirectory, RESOURCES_FOLDER, relative_path);

        if (!File.Exists(full_path))
        {
            string directory = Path.GetDirectoryName(full_path);
            string[] candidates = Directory.Exists(directory) ?
                                        Directory.GetFiles(directory, Path.GetFileName(full_path) + ".*") :
                                            new string[0];

            if (candidates.Length == 0)
                return null;

            full_path = candidates[0];
        }

        return new TextAsset(File.ReadAllText(full_path));
    }
}
