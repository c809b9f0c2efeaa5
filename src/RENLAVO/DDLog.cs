/*
 * Writes the given message to the Unity console through Debug.Log.
 */
using UnityEngine;

namespace RENLAVO
{
    public static class DDLog
    {
        public static void Log1(string msg)
        {
            Debug.Log(msg);
        }
    }
}
