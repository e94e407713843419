/*
 * Forwards design, business and error events to the matching GA.API calls, and returns without
 * sending when UserPrefs.isAmazonBuild is set. Other code reaches it through
 * SingeltonBase<GAManager>.Instance, as ExperienceManager does for each level reached.
 */
using UnityEngine;

public class GAManager : SingeltonBase<GAManager>
{
    public GAManager()
    {

    }
    
	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}

    public void LogBusinessEvent(string eventName, string currency, int price)
    {
        if (UserPrefs.isAmazonBuild)
        {
            return;
        }
        GA.API.Business.NewEvent(eventName, currency, price);

    }

    public void LogDesignEvent(string eventName)
    {
        if (UserPrefs.isAmazonBuild)
        {
             return;
        }
        GA.API.Design.NewEvent(eventName);
    }

    public void LogErrorEvent(GA_Error.SeverityType severityType,string error)
    {
        if (UserPrefs.isAmazonBuild)
        {
            return;
        }
        GA.API.Error.NewEvent(severityType, error);

    }

}
