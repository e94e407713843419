// Stand-in for the GameAnalytics SDK (an analytics service): GA.API's design, business and error
// events. Nothing is sent anywhere; each event is printed and kept in GA.events.
using System.Collections.Generic;
using UnityEngine;

public class GA_Error
{
    public enum SeverityType { critical, error, warning, info, debug }

    public void NewEvent(SeverityType severity, string message)
    {
        GA.Record("error " + severity + " " + message);
    }
}

public class GA_Design
{
    public void NewEvent(string eventName)
    {
        GA.Record("design " + eventName);
    }
}

public class GA_Business
{
    public void NewEvent(string eventName, string currency, int amount)
    {
        GA.Record("business " + eventName + " " + amount + " " + currency);
    }
}

public class GA_API
{
    public readonly GA_Design Design = new GA_Design();
    public readonly GA_Business Business = new GA_Business();
    public readonly GA_Error Error = new GA_Error();
}

public static class GA
{
    public static readonly GA_API API = new GA_API();
    public static readonly List<string> events = new List<string>();

    internal static void Record(string analyticsEvent)
    {
        events.Add(analyticsEvent);
        Debug.Log("GA " + analyticsEvent);
    }
}
