// Stand-in for NGUI (the Unity UI plug-in): its tweens. Each one moves its value from `from` to `to` in Update,
// over `duration` seconds after `delay`, along `method` and `animationCurve`, as `style` says; when a one-way
// tween ends it turns itself off and sends `callWhenFinished` to `eventReceiver` by name.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

    /// <summary>Once plays to the end; Loop and LoopForward start again from the beginning; PingPong goes back
    /// and forth; BounceOnce plays to the end once, bouncing as it arrives.</summary>
    public enum Style { Once, Loop, PingPong, LoopForward, BounceOnce }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool started;
    float startTime;
    int stepFrame = -1;
    float factor;
    float direction = 1f;

    /// <summary>How far along the tween is, from 0 to 1.</summary>
    public float tweenFactor { get { return factor; } }

    void Update()
    {
        float time = ignoreTimeScale ? RealTime.time : Time.time;
        float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        if (!started)
        {
            started = true;
            startTime = time + delay;
            delta = 0f;
        }
        else if (stepFrame == Time.frameCount) return;
        stepFrame = Time.frameCount;
        if (time < startTime) return;

        factor += duration > 0f ? direction * delta / duration : direction;
        if (style == Style.Loop || style == Style.LoopForward)
        {
            if (factor > 1f) factor -= Mathf.Floor(factor);
        }
        else if (style == Style.PingPong)
        {
            if (factor > 1f) { factor = 1f - (factor - 1f); direction = -direction; }
            else if (factor < 0f) { factor = -factor; direction = -direction; }
        }
        bool finished = (style == Style.Once || style == Style.BounceOnce) && (direction > 0f ? factor >= 1f : factor <= 0f);
        factor = Mathf.Clamp01(factor);
        Sample(factor, finished);
        if (!finished) return;
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    public void Sample(float f, bool isFinished)
    {
        float v = Mathf.Clamp01(f);
        switch (method)
        {
            case Method.EaseIn: v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v)); break;
            case Method.EaseOut: v = Mathf.Sin(0.5f * Mathf.PI * v); break;
            case Method.EaseInOut: v = v - Mathf.Sin(2f * Mathf.PI * v) / (2f * Mathf.PI); break;
            case Method.BounceIn: v = 1f - Bounce(1f - v); break;
            case Method.BounceOut: v = Bounce(v); break;
        }
        if (style == Style.BounceOnce) v = Bounce(v);
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(v) : v, isFinished);
    }

    /// <summary>Reaches 1 and bounces back three times, smaller each time, before it rests at 1.</summary>
    static float Bounce(float v)
    {
        if (v < 1f / 2.75f) return 7.5625f * v * v;
        if (v < 2f / 2.75f) { v -= 1.5f / 2.75f; return 7.5625f * v * v + 0.75f; }
        if (v < 2.5f / 2.75f) { v -= 2.25f / 2.75f; return 7.5625f * v * v + 0.9375f; }
        v -= 2.625f / 2.75f;
        return 7.5625f * v * v + 0.984375f;
    }

    /// <summary>Sets the tweened value for a sampled factor.</summary>
    protected abstract void OnUpdate(float f, bool isFinished);

    public void Play() { Play(true); }

    public void PlayForward() { Play(true); }

    /// <summary>Turns the tween on and plays it towards `to` (forward) or back towards `from`.</summary>
    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    /// <summary>Puts the tween back at its start, ready to play again.</summary>
    public void Reset()
    {
        started = false;
        factor = direction < 0f ? 1f : 0f;
        Sample(factor, false);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;
    float mAlpha = 1f;

    /// <summary>The alpha of the widget or panel on this object.</summary>
    public float alpha
    {
        get
        {
            if (mRect == null) mRect = GetComponent<UIRect>();
            return mRect != null ? mRect.alpha : mAlpha;
        }
        set
        {
            if (mRect == null) mRect = GetComponent<UIRect>();
            mAlpha = value;
            if (mRect != null) mRect.alpha = value;
        }
    }

    protected override void OnUpdate(float f, bool isFinished) { alpha = from * (1f - f) + to * f; }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float f, bool isFinished) { position = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float f, bool isFinished) { scale = from * (1f - f) + to * f; }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion rotation { get { return transform.localRotation; } set { transform.localRotation = value; } }

    protected override void OnUpdate(float f, bool isFinished) { rotation = Quaternion.Euler(from * (1f - f) + to * f); }
}

/// <summary>NGUI's spring that eases a scrolled panel to rest; nothing here scrolls, so it holds still.</summary>
public class SpringPosition : MonoBehaviour
{
}
