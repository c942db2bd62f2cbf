using UnityEngine;

/// <summary>
/// The config reader's log, through Debug.
/// </summary>
public static class BribeviaDebug
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void LogError(string message)
    {
        Debug.LogError(message);
    }
}
