/*
 * Passes error and warning messages straight to Unity's Debug log.
 */
using UnityEngine;

public static class Logger {
    public static void LogError(string message) {
        Debug.LogError(message);
    }

    public static void LogWarning(string message) {
        Debug.LogWarning(message);
    }
}
