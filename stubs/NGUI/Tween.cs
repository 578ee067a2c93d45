// Small working replacement for NGUI's tweens: after delay, value moves from `from` to the target
// over duration on the engine's frames, then onFinished runs once.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    private float startTime;
    private bool running, finished;

    protected abstract void Sample(float factor);

    internal void Restart()
    {
        running = finished = false;
    }

    void Update()
    {
        if (finished) return;
        if (!running)
        {
            running = true;
            startTime = Time.time + delay;
        }
        if (Time.time < startTime) return;
        // Progress is linear here, while NGUI's UITweener shapes it through an animation curve.
        float factor = duration > 0f ? System.Math.Min(1f, (Time.time - startTime) / duration) : 1f;
        Sample(factor);
        if (factor < 1f) return;
        finished = true;
        foreach (EventDelegate callback in onFinished.ToArray()) callback.Execute();
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    public float value = 1f;

    protected override void Sample(float factor)
    {
        // Only the value field changes, while NGUI's TweenAlpha applies the value to the widget's
        // alpha.
        value = from + (to - from) * factor;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>();
        if (tween == null) tween = go.AddComponent<TweenAlpha>();
        tween.from = tween.value;
        tween.to = alpha;
        tween.duration = duration;
        tween.Restart();
        return tween;
    }
}
