/*
 * A memberless MonoBehaviour; Scenes attaches it to MainMenu's Interstitial prefab.
 */
using UnityEngine;

public class InterstitialManager : MonoBehaviour
{
}
