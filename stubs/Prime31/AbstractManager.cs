// Stand-in for Prime31's AbstractManager: a plug-in callback object, named after its type and kept across scenes.
using UnityEngine;

namespace Prime31
{
    public class AbstractManager : MonoBehaviour
    {
        public void Awake()
        {
            gameObject.name = GetType().ToString();
            DontDestroyOnLoad(gameObject);
        }
    }
}
