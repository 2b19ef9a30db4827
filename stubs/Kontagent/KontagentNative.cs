// Stand-in for the Kontagent analytics SDK's native session calls: sessions are printed.
using UnityEngine;

public static class KontagentNative
{
    public static void startSession(string device_id)
    {
        Debug.Log("Kontagent: start session for device " + device_id);
    }

    public static void stopSession()
    {
        Debug.Log("Kontagent: stop session");
    }
}
