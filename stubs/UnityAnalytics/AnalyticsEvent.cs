// Stand-in for Unity Analytics (UnityEngine.Analytics): a custom event is accepted and written to the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class AnalyticsEvent
    {
        public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData = null)
        {
            string data = eventData == null ? "" : " " + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value));
            Console.WriteLine("Analytics: " + customEventName + data);
            return AnalyticsResult.Ok;
        }
    }
}
