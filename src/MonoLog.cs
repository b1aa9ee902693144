using System;
using UnityEngine;

/// <summary>
/// Writes to the engine log with the channel in front of each message.
/// </summary>
public static class MonoLog
{
    public static void Log(MonoLogChannel channel, string message)
    {
        Debug.Log(Format(channel, message));
    }

    public static void LogWarning(MonoLogChannel channel, string message)
    {
        Debug.LogWarning(Format(channel, message));
    }

    public static void Log(MonoLogChannel channel, object message, Exception e)
    {
        Debug.Log(Format(channel, message + Environment.NewLine + e.StackTrace));
    }

    private static string Format(MonoLogChannel channel, string message)
    {
        return "[" + channel + "] " + message;
    }
}
