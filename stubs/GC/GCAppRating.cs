// Stand-in for the GC rating prompt GCAppRating: prints the prompt it would show.
using UnityEngine;

public class GCAppRating
{
    public bool AlwaysLink;
    public bool AlwaysLaunchRating;

    public void launchRateUs()
    {
        Debug.Log("GCAppRating: rate-us prompt (AlwaysLink=" + AlwaysLink + ", AlwaysLaunchRating=" + AlwaysLaunchRating + ")");
    }
}
