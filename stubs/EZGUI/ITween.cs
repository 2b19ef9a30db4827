// Stand-in for EZ GUI's ITween: runs a transition on its object; once it has run
// (duration seconds), the object is left active or not as ObjectSetActive says.
using System.Collections;
using UnityEngine;

public class ITween : MonoBehaviour
{
    public float duration = 0.5f;
    public bool ObjectSetActive = true;
    public bool CacheValues;

    public void GoA(string transition)
    {
        StartTransition(transition);
    }

    public void StartTransition(string transition)
    {
        StopAllCoroutines();
        StartCoroutine(run_transition());
    }

    private IEnumerator run_transition()
    {
        yield return new WaitForSeconds(duration);
        gameObject.SetActive(ObjectSetActive);
    }
}
