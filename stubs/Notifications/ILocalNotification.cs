// Stand-in for the local-notification plug-in's ILocalNotification: one alert and when it fires.
public class ILocalNotification
{
    /// <summary>Seconds on the game clock (Time.time) at which it fires.</summary>
    public double fireDate;
    public string alertBody;
}
