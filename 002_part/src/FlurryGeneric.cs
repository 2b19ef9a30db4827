/*
 * Offers static Flurry-style calls for starting and ending sessions, logging events and setting
 * user ID and age, but every body is empty, so each call returns at once and records or sends
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlurryGeneric : MonoBehaviour
{
	public static void onStartSession(string apiKey)
	{
	}
	
	public static void onEndSession()
	{
	}

    public static void logEvent(string eventName)
    {
    }
    
    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
    }

    public static void logEvent(string eventName, Dictionary<string, string> parameters, bool timed_for_iphone)
    {
    }

    public static void setUserID(string userId)
    {

    }
    
    public static void setAge(int age)
    {
    }
}
