using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// Keyed delayed calls, run by the frame loop in real (unscaled) time. A key holds one pending
    /// call; calling again with the same key replaces it.
    /// </summary>
    public static class DDDelay
    {
        class Call
        {
            public float at;
            public Action action;
        }

        static readonly Dictionary<string, Call> calls = new Dictionary<string, Call>();
        static DDDelayRunner runner;

        public static void DelayCall(string key, float seconds, Action action)
        {
            if (runner == null)
            {
                // A new runner (the old one is gone with its scene or a restart) starts empty.
                calls.Clear();
                GameObject go = new GameObject("DDDelay");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DDDelayRunner>();
            }
            calls[key] = new Call { at = Time.unscaledTime + seconds, action = action };
        }

        public static bool DelayContains(string key)
        {
            return runner != null && calls.ContainsKey(key);
        }

        internal static void Tick()
        {
            foreach (var pair in new List<KeyValuePair<string, Call>>(calls))
            {
                if (pair.Value.at <= Time.unscaledTime && calls.TryGetValue(pair.Key, out Call c) && c == pair.Value)
                {
                    calls.Remove(pair.Key);
                    pair.Value.action();
                }
            }
        }
    }

    public class DDDelayRunner : MonoBehaviour
    {
        void Update()
        {
            DDDelay.Tick();
        }
    }
}
