using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// PlayerPrefs reads with a default for a missing key. Bools are kept as 1 for true.
    /// </summary>
    public class DBPref
    {
        protected int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : defaultValue;
        }

        protected float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : defaultValue;
        }

        protected bool GetBool(string key, bool defaultValue)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) == 1 : defaultValue;
        }
    }
}
