using System;
using UnityEngine;

/// <summary>
/// Counts down in real (clock) time, so it keeps running while the game is closed.
/// </summary>
public class DateTimeTimer {
    private readonly DateTime end;

    public DateTimeTimer(long seconds) {
        end = DateTime.UtcNow.AddSeconds(seconds);
    }

    public float Left() {
        return Math.Max(0f, (float)(end - DateTime.UtcNow).TotalSeconds);
    }

    public bool IsEnded() {
        return DateTime.UtcNow >= end;
    }

    public string LeftString() {
        TimeSpan left = TimeSpan.FromSeconds(Left());
        return string.Format("{0:00}:{1:00}", (int)left.TotalMinutes, left.Seconds);
    }
}

/// <summary>
/// Counts down on Time.realtimeSinceStartup, which runs on when game time is paused or scaled.
/// </summary>
public class RealTimer {
    private readonly float end;

    public RealTimer(float seconds) {
        end = Time.realtimeSinceStartup + seconds;
    }

    public bool IsEnded() {
        return Time.realtimeSinceStartup >= end;
    }
}
