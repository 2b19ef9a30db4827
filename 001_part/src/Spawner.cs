using UnityEngine;

public class Spawner : MonoBehaviour
{
}
