// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha, TweenRotation, TweenHeight): each frame they move from `from` to `to` over `duration`, then run onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mStartTime;
    float mFactor;
    bool mForward = true;

    ///<summary>one frame (unscaled time, as NGUI tweens run by default): after the delay the factor moves by deltaTime / duration; Once ends at the end and runs onFinished, Loop starts over, PingPong turns back</summary>
    void Update()
    {
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = Time.unscaledTime + delay;
        }
        if (Time.unscaledTime < mStartTime) return;
        mFactor += (mForward ? 1f : -1f) * (duration > 0f ? 1f / duration : 1000f) * Time.unscaledDeltaTime;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mForward = !mForward;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor - Mathf.Floor(-mFactor);
                mForward = !mForward;
            }
        }
        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor);
            enabled = false;
            List<EventDelegate> finished = onFinished;
            onFinished = new List<EventDelegate>();
            EventDelegate.Execute(finished);
            foreach (EventDelegate ed in finished) EventDelegate.Add(onFinished, ed.callback);
        }
        else Sample(mFactor);
    }

    void Sample(float factor)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseInOut) val -= Mathf.Sin(val * Mathf.PI * 2f) / (Mathf.PI * 2f);
        OnUpdate(val);
    }

    ///<summary>sets the target to the point `factor` (0..1) of the way from `from` to `to`</summary>
    protected abstract void OnUpdate(float factor);

    public void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
        Update();
    }

    ///<summary>NGUI's older name of PlayForward</summary>
    public void Play() { Play(true); }

    public void PlayForward() { Play(true); }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mForward ? 0f : 1f;
        Sample(mFactor);
    }

    ///<summary>the tween of that type on the object (added if missing), set to run once forward from its start</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mForward = true;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }

    ///<summary>a tween of no duration is at its end at once</summary>
    protected T EndIfInstant<T>() where T : UITweener
    {
        if (duration <= 0f)
        {
            Sample(1f);
            enabled = false;
        }
        return (T)this;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor) { value = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        return comp.EndIfInstant<TweenPosition>();
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor) { value = from * (1f - factor) + to * factor; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        return comp.EndIfInstant<TweenScale>();
    }

    ///<summary>this game's own: Begin with the start scale and the easing given</summary>
    public static TweenScale BeginDatail(GameObject go, float duration, Vector3 from, Vector3 to, Method method)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = from;
        comp.to = to;
        comp.method = method;
        return comp.EndIfInstant<TweenScale>();
    }
}

///<summary>fades the widget or panel on its object</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float mAlpha = 1f;

    public float value
    {
        get { UIRect rect = GetComponent<UIRect>(); return rect != null ? rect.alpha : mAlpha; }
        set { UIRect rect = GetComponent<UIRect>(); if (rect != null) rect.alpha = value; else mAlpha = value; }
    }

    protected override void OnUpdate(float factor) { value = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        return comp.EndIfInstant<TweenAlpha>();
    }
}

///<summary>turns the object between two sets of Euler angles</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

    protected override void OnUpdate(float factor)
    {
        value = Quaternion.Euler(new Vector3(Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor)));
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = comp.value.eulerAngles;
        comp.to = rot.eulerAngles;
        return comp.EndIfInstant<TweenRotation>();
    }
}

///<summary>changes the height of the widget on its object</summary>
public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;

    public int value { get { return GetComponent<UIWidget>().height; } set { GetComponent<UIWidget>().height = value; } }

    protected override void OnUpdate(float factor) { value = Mathf.RoundToInt(from * (1f - factor) + to * factor); }
}
