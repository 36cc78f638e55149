using UnityEngine;

// The game's own static log writer (global, so it hides UnityEngine.Logger in the game's files).
public static class Logger
{
    public static void WriteLog(string message)
    {
        Debug.Log(message);
    }
}
