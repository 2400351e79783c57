// Stand-in for the Google Analytics plug-in: keeps and logs the hits it is given.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public List<object> hits = new List<object>();

    public void LogEvent(EventHitBuilder builder)
    {
        hits.Add(builder);
        Debug.Log("Analytics event: " + builder.GetEventCategory() + " " + builder.GetEventAction() + " " + builder.GetEventLabel() + " " + builder.GetEventValue());
    }

    public void LogScreen(AppViewHitBuilder builder)
    {
        hits.Add(builder);
        Debug.Log("Analytics screen: " + builder.GetScreenName());
    }
}
