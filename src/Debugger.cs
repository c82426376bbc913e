using UnityEngine;

/// <summary>
/// The game's log, handed on to Unity's.
/// </summary>
public class Debugger
{
    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
