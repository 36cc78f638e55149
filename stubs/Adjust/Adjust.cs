// Plain stand-in for the Adjust Unity SDK 4.x (com.adjust.sdk) as the game uses it: the settings are kept, nothing is started or recorded.
using UnityEngine;

namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }

    public class Adjust : MonoBehaviour
    {
        public string appToken;
        public AdjustEnvironment environment;
        public bool eventBuffering;
        public bool launchDeferredDeeplink;
        public bool sendInBackground;
        public bool startManually;

        // There is no attribution service here to start.
        public void startAdjust()
        {
        }
    }
}
