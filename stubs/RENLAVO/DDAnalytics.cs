// Stand-in for the analytics service, which is not rebuilt here: it writes each event to the log.
using UnityEngine;

namespace RENLAVO
{
    public static class DDAnalytics
    {
        public static void LogEvent(string eventName)
        {
            Debug.Log("DDAnalytics: " + eventName);
        }
    }
}
