// Stand-in for the NGUI toolkit written from the game's callers: tweens that play once over time and end exactly at `to`.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This tweener plays once, linearly, on Time.deltaTime, whereas NGUI's UITweener also offers Loop
/// and PingPong styles, easing methods and an animation curve, and by default ignores time scale.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float mElapsed;

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mElapsed = 0f;
        comp.enabled = true;
        return comp;
    }

    void Update()
    {
        mElapsed += Time.deltaTime;
        if (mElapsed < delay) return;
        float t = duration > 0f ? (mElapsed - delay) / duration : 1f;
        if (t < 1f)
        {
            Sample(t, false);
            return;
        }
        Sample(1f, true);
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    // Puts the tweened value at factor t; at the end exactly at `to`.
    protected abstract void Sample(float t, bool finished);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        return comp;
    }

    protected override void Sample(float t, bool finished)
    {
        transform.localPosition = finished ? to : Vector3.Lerp(from, to, t);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        return comp;
    }

    protected override void Sample(float t, bool finished)
    {
        value = finished ? to : Vector3.Lerp(from, to, t);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        UIWidget w = go.GetComponent<UIWidget>();
        comp.from = w != null ? w.alpha : 1f;
        comp.to = alpha;
        return comp;
    }

    /// <summary>
    /// Only a UIWidget on the same object fades here, whereas NGUI's TweenAlpha can also drive a
    /// UIPanel.
    /// </summary>
    protected override void Sample(float t, bool finished)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = finished ? to : Mathf.Lerp(from, to, t);
    }
}

public class TweenRotation : UITweener
{
    // Nothing is drawn and the code reads no angle back, so the rotation itself is not tweened.
    protected override void Sample(float t, bool finished)
    {
    }
}
