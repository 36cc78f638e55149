using UnityEngine;

// Facts about the device the game runs on.
public class PlatformMrg
{
    private static PlatformMrg instance;

    public static PlatformMrg getInstance()
    {
        if (instance == null)
        {
            instance = new PlatformMrg();
        }
        return instance;
    }

    // Folder of the app's expansion (obb) files: Android/obb/<package> on Android's shared storage; other
    // platforms have none (empty string).
    public string getObbPath()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return string.Empty;
        }
        return "/sdcard/Android/obb/" + Application.bundleIdentifier;
    }

    // Whether the device is an iPhone X (its screen has a notch). This is the Android build (GlobalDefine.Platform),
    // so never.
    public bool isIphoneX()
    {
        return false;
    }
}
