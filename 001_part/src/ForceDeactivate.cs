/*
 * A MonoBehaviour with no members; Scenes attaches it to every shop item's locked icon.
 */
using UnityEngine;

public class ForceDeactivate : MonoBehaviour
{
}
