using UnityEngine;
using Prime31;


/// <summary>
/// Handles billing callbacks from Android.
/// </summary>
public class GoogleIABManager : AbstractManager
{
}
