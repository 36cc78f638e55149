using UnityEngine;

// The game's log: every message goes to the engine's Debug log. GameApp adds it to its object and turns off the
// on-screen log view (there is no screen here, so the flag is only kept).
public class GameLogger : MonoBehaviour
{
    public bool m_ShowDebugLogGUI = true;

    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }

    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
    }
}
