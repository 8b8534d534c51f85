// Stand-in for the Google Analytics plug-in (no analytics server): each event is printed and
// kept in events.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static readonly List<string> events = new List<string>();

    public void LogEvent(EventHitBuilder builder)
    {
        string hit = builder.category + ": " + builder.action;
        events.Add(hit);
        Engine.Print("analytics " + hit);
    }
}

public class EventHitBuilder
{
    internal string category;
    internal string action;

    public EventHitBuilder SetEventCategory(string category)
    {
        this.category = category;
        return this;
    }

    public EventHitBuilder SetEventAction(string action)
    {
        this.action = action;
        return this;
    }
}
