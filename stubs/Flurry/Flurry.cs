// Stand-in for the Flurry analytics SDK for Unity (FlurrySDK): each logged event is written to the debug log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FlurrySDK
{
    public static class Flurry
    {
        public static void LogEvent(string eventId, IDictionary<string, string> parameters)
        {
            Debug.Log("[Flurry] " + eventId + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
