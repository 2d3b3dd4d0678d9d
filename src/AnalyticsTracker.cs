/*
 * Sends custom events to Unity Analytics in builds and only logs them in the editor; the
 * two-argument form puts the value in a one-entry parameter dictionary under the key "Value".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsTracker
{

  public static void TrackEvent(string name)
  {
    if (!Application.isEditor)
    {
      AnalyticsEvent.Custom(name);
    }
    else
    {
      Debug.Log("Analytics: " + name);
    }
  }

  public static void TrackEvent(string name, string value)
  {
    if (!Application.isEditor)
    {
      // Errors from building or sending the event are logged instead of reaching the caller.
      try
      {
        var analyticsParameter = new Dictionary<string, object>();
        analyticsParameter.Add("Value", value);

        AnalyticsEvent.Custom(name, analyticsParameter);
      }
      catch (System.Exception e)
      {
        Debug.LogError(e);
      }
    }
    else
    {
      Debug.Log("Analytics: " + name + " -> " + value);
    }
  }

}
