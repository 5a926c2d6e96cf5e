using UnityEngine;

/// <summary>
/// The game's log; each call forwards to UnityEngine.Debug.
/// </summary>
public class CLog
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void LogWarning(string message)
    {
        Debug.LogWarning(message);
    }

    public static void LogError(string message)
    {
        Debug.LogError(message);
    }
}
