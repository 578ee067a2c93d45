// Plain stand-in for the Google Universal Analytics plug-in: hits are logged and kept, not sent.
using System.Collections.Generic;
using UnityEngine;

public class Analytics : MonoBehaviour
{
    public static GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();
}

public class GoogleUniversalAnalytics
{
    /// <summary>The hits received, newest last.</summary>
    public readonly List<string> hits = new List<string>();

    public void sendAppScreenHit(string screenName)
    {
        Keep("screen " + screenName);
    }

    public void sendEventHit(string eventCategory, string eventAction, string eventLabel, int eventValue)
    {
        Keep(string.Format("event {0}/{1}/{2}/{3}", eventCategory, eventAction, eventLabel, eventValue));
    }

    private void Keep(string hit)
    {
        Debug.Log("Analytics: " + hit);
        hits.Add(hit);
    }
}
