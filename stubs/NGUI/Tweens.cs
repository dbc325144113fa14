// Replacement for NGUI's tweens and event delegates. Tweens run on unscaled time, so they still
// play while the game stands still; they end on the exact target value, then call onFinished
// (one-shot callbacks are removed after their call).
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    public Callback callback;
    public bool oneShot;

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
    {
        var d = new EventDelegate { callback = callback, oneShot = oneShot };
        list.Add(d);
        return d;
    }
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            if (d.oneShot) list.Remove(d);
            d.callback();
        }
    }
}

/// <summary>
/// Every tween here plays once and stops; NGUI's tweens can also loop or ping-pong by their style.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// NGUI offers more easing methods, such as ease-in and bounce; only these two exist here.
    /// </summary>
    public enum Method { Linear, EaseOut }

    public Method method = Method.Linear;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public float duration = 1f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float elapsed;

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
        comp.duration = duration;
        comp.delay = 0f;
        comp.elapsed = 0f;
        comp.method = Method.Linear;
        comp.enabled = true;
        if (duration <= 0f) comp.Finish();
        return comp;
    }

    void Update()
    {
        elapsed += Time.unscaledDeltaTime;
        if (elapsed < delay) return;
        float f = duration <= 0f ? 1f : (elapsed - delay) / duration;
        if (f >= 1f) { Finish(); return; }
        if (method == Method.EaseOut) f = Mathf.Sin(0.5f * Mathf.PI * f);
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(f) : f);
    }

    void Finish()
    {
        OnUpdate(1f);
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    /// <summary>Sets the value for factor f; f = 1 gives the target exactly.</summary>
    protected abstract void OnUpdate(float f);
}

public class TweenAlpha : UITweener
{
    public float from, to;
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        var comp = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        comp.from = go.GetComponent<UIRect>().alpha;
        comp.to = alpha;
        return Begin<TweenAlpha>(go, duration);
    }
    protected override void OnUpdate(float f) { GetComponent<UIRect>().alpha = f >= 1f ? to : Mathf.LerpUnclamped(from, to, f); }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var comp = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
        comp.from = go.transform.localPosition;
        comp.to = pos;
        return Begin<TweenPosition>(go, duration);
    }
    protected override void OnUpdate(float f) { transform.localPosition = f >= 1f ? to : Vector3.LerpUnclamped(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from, to;
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var comp = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
        comp.from = go.transform.localScale;
        comp.to = scale;
        return Begin<TweenScale>(go, duration);
    }
    protected override void OnUpdate(float f) { transform.localScale = f >= 1f ? to : Vector3.LerpUnclamped(from, to, f); }
}
