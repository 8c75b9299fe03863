// Replacement for NGUI written for this project: UITweener, the base of the tweens, driven by the frame clock.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public AnimationCurve animationCurve;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public GameObject eventReceiver;
    public string callWhenFinished;

    // This project's NGUI counted the tween's completed loops (a Loop wrap, or a PingPong return to
    // the start) in m_ping and raised LoopTimeChangedEvent with the count; it raised
    // PingPongDirectionChangedEvent with the new direction (1 forward, -1 back) at each PingPong turn.
    public int m_ping;
    public event System.Action<int> LoopTimeChangedEvent;
    public event System.Action<int> PingPongDirectionChangedEvent;

    // Stock NGUI: the current position of the tween, 0..1.
    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

    float mFactor;
    int mDirection = 1;
    bool mStarted;
    float mDelayLeft;

    protected virtual void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f) return;
            dt = -mDelayLeft;
        }

        mFactor += (duration > 0f ? dt / duration : 1f) * mDirection;

        if (style == Style.Loop && mFactor > 1f)
        {
            mFactor -= (float)System.Math.Floor(mFactor);
            LoopDone();
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor));
                mDirection = -1;
                if (PingPongDirectionChangedEvent != null) PingPongDirectionChangedEvent(mDirection);
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= (float)System.Math.Floor(mFactor);
                mDirection = 1;
                if (PingPongDirectionChangedEvent != null) PingPongDirectionChangedEvent(mDirection);
                LoopDone();
            }
        }
        // A handler may have reset the tween (ResetToBeginning: it waits its delay again) or
        // stopped it; it then stays where the handler left it.
        if (!mStarted || !enabled) return;

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
        else Sample(mFactor, false);
    }

    void LoopDone()
    {
        m_ping++;
        if (LoopTimeChangedEvent != null) LoopTimeChangedEvent(m_ping);
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (animationCurve != null) val = animationCurve.Evaluate(val);
        OnUpdate(val, isFinished);
    }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mDirection = forward ? 1 : -1;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0 ? 1f : 0f;
        Sample(mFactor, false);
    }

    public virtual void SetStartToCurrentValue() { }
    public virtual void SetEndToCurrentValue() { }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1;
        comp.m_ping = 0;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished.Clear();
        comp.enabled = true;
        return comp;
    }

    /// <summary>A tween begun with no duration lands on its end value at once.</summary>
    protected static T Settle<T>(T comp) where T : UITweener
    {
        if (comp.duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
