using UnityEngine;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace RENLAVO
{
    public delegate void DDEventCallback(object data);

    /// <summary>
    /// Game-wide messages: every listener of an event is called with the data sent, as long as its
    /// owner is not destroyed (inactive owners still hear it).
    /// </summary>
    public static class DDEvent
    {
        class Listener
        {
            public Component owner;
            public GameEventType type;
            public DDEventCallback callback;
        }

        /// <summary>
        /// Entries leave only when their owner is destroyed and SendEvent runs.
        /// </summary>
        static readonly List<Listener> listeners = new List<Listener>();

        public static void AddListener(Component owner, GameEventType type, DDEventCallback callback)
        {
            // Duplicates are kept: registering the same callback twice makes it run twice per
            // send.
            listeners.Add(new Listener { owner = owner, type = type, callback = callback });
        }

        public static void SendEvent(GameEventType type, object data = null)
        {
            // Unity's overloaded == treats destroyed components as null, so dead owners are
            // dropped here.
            listeners.RemoveAll(l => l.owner == null);
            // Loops over a copy so callbacks can add listeners safely; listeners added during a
            // send do not hear it.
            foreach (Listener l in listeners.ToArray())
            {
                // Checked again because an earlier callback in this send may have destroyed this
                // owner.
                if (l.type == type && l.owner != null)
                {
                    l.callback(data);
                }
            }
        }
    }
}
