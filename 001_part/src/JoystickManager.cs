/*
 * A memberless MonoBehaviour that GameClawz finds and passes to GameUIManager's update every
 * frame.
 */
using UnityEngine;

public class JoystickManager : MonoBehaviour
{
}
