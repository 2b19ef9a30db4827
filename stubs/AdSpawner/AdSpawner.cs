// Stand-in for the AdSpawner ad plug-in: it shows nothing and pays nothing.
using UnityEngine;

public static class AdSpawner
{
    /// <summary>When set, ads ignore their minimum interval.</summary>
    public static bool ForceAdInterval;
}
