// Stand-in for the Soomla SDK's SoomlaUtils: its log calls are printed.
using UnityEngine;

namespace Soomla
{
    public static class SoomlaUtils
    {
        public static void LogDebug(string tag, string message)
        {
            Debug.Log(tag + ": " + message);
        }
    }
}
