// Replacement for NGUI written for this project: the tweens of alpha, position, rotation, scale and transform.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;

    UIRect rect
    {
        get
        {
            if (mRect == null) mRect = GetComponent<UIRect>();
            if (mRect == null) mRect = GetComponentInChildren<UIRect>();
            return mRect;
        }
    }

    public float value
    {
        get { return rect != null ? rect.alpha : 1f; }
        set { if (rect != null) rect.alpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        return Settle(comp);
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin(go, duration, pos, false); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.worldSpace = worldSpace;
        comp.from = comp.value;
        comp.to = pos;
        return Settle(comp);
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}

/// <summary>
/// Unlike NGUI, this class and TweenScale have no static Begin helper.
/// </summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(new Vector3(
            Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor)));
    }

    public override void SetStartToCurrentValue() { from = transform.localRotation.eulerAngles; }
    public override void SetEndToCurrentValue() { to = transform.localRotation.eulerAngles; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }

    public override void SetStartToCurrentValue() { from = transform.localScale; }
    public override void SetEndToCurrentValue() { to = transform.localScale; }
}

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    bool mKept;
    Vector3 mPos;
    Quaternion mRot;
    Vector3 mScale;

    /// <summary>
    /// The isFinished flag is ignored, so nothing is reparented when the tween ends; NGUI's
    /// TweenTransform can reparent the object to the target through parentWhenFinished.
    /// </summary>
    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null) return;
        if (!mKept)
        {
            mKept = true;
            mPos = transform.position;
            mRot = transform.rotation;
            mScale = transform.localScale;
        }
        Vector3 pos = from != null ? from.position : mPos;
        Quaternion rot = from != null ? from.rotation : mRot;
        Vector3 scale = from != null ? from.localScale : mScale;
        transform.position = pos * (1f - factor) + to.position * factor;
        transform.rotation = Quaternion.Slerp(rot, to.rotation, factor);
        transform.localScale = scale * (1f - factor) + to.localScale * factor;
    }

    public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
    {
        TweenTransform comp = Begin<TweenTransform>(go, duration);
        comp.from = from;
        comp.to = to;
        comp.mKept = false;
        return Settle(comp);
    }
}
