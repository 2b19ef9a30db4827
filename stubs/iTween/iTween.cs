// Stand-in for iTween: scales an object linearly over "time" seconds, then sends "oncomplete"
// to "oncompletetarget";
// "looptype" "pingPong" goes back and forth until stopped.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Hashtable m_args;
    private Vector3 m_from;
    private Vector3 m_to;
    private float m_time;
    private float m_elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_args = args;
        tween.m_to = (Vector3)args["scale"];
        tween.m_time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        tween.m_from = target.transform.localScale;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            Destroy(tween);
    }

    private void Update()
    {
        m_elapsed += Time.deltaTime;
        float ratio = m_time > 0f ? Mathf.Clamp01(m_elapsed / m_time) : 1f;
        Vector3 value = Vector3.Lerp(m_from, m_to, ratio);
        transform.localScale = value;

        if (ratio < 1f)
            return;

        if (m_args.ContainsKey("looptype") && (string)m_args["looptype"] == "pingPong")
        {
            m_to = m_from;
            m_from = value;
            m_elapsed = 0f;
            return;
        }

        Destroy(this);
        // iTween sends to the tweened object when oncompletetarget is absent; this stub reads that
        // key unconditionally.
        if (m_args.ContainsKey("oncomplete"))
            ((GameObject)m_args["oncompletetarget"]).SendMessage((string)m_args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
    }
}
