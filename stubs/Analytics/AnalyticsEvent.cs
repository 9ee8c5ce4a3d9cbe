// Stand-in for the analytics service (AnalyticsEvent): each event writes a line
using UnityEngine;

public static class AnalyticsEvent
{
    public static void LogEvent(string name, string key, string type, int value)
    {
        Debug.Log("AnalyticsEvent: " + name + " " + key + " " + type + " " + value);
    }
}
