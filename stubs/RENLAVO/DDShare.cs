// Stand-ins for the share sheet and the Facebook and Twitter pages, which are not rebuilt here:
// each writes what it would share or open to the log.
using UnityEngine;

namespace RENLAVO
{
    public static class DDShare
    {
        public static void DoShareNative(string text)
        {
            Debug.Log("DDShare: " + text);
        }
    }

    public static class DDFacebook
    {
        public static void OpenFacebookPage()
        {
            Debug.Log("DDFacebook: would open the Facebook page");
        }
    }

    public static class DDTwiter
    {
        public static void OpenTwitterPage()
        {
            Debug.Log("DDTwiter: would open the Twitter page");
        }
    }
}
