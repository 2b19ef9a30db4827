using UnityEngine;

/// <summary>
/// Loads assets from the Resources folder, as Unity's Resources.Load: the path is given without its
/// file extension. Text files come back as TextAsset; a missing asset is null.
/// </summary>
public static class ResourceLoader
{
    public static T load<T>(string path) where T : UnityEngine.Object
    {
        return Load(PackageType.General, "", path) as T;
    }

    public static UnityEngine.Object Load(PackageType package_type, string folder, string name)
    {
        return Resources.Load((folder.Length > 0) ? folder + "/" + name : name);
    }
}
