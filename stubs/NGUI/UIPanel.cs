// Replacement for NGUI written for this project: UIPanel (alpha, depth, clipping), UIRoot, UIScrollView and SpringPanel.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;
    [SerializeField] Vector4 mClipRegion;
    [SerializeField] Vector2 mClipOffset;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

    public Vector4 clipRange
    {
        get { return new Vector4(mClipRegion.x + mClipOffset.x, mClipRegion.y + mClipOffset.y, mClipRegion.z, mClipRegion.w); }
        set { mClipRegion = new Vector4(value.x - mClipOffset.x, value.y - mClipOffset.y, value.z, value.w); }
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualWidth = 1280;
    public int manualHeight = 720;

    /// <summary>
    /// Always manualHeight here; NGUI's UIRoot works the height out from its scaling style and the
    /// screen size.
    /// </summary>
    public int activeHeight { get { return manualHeight; } }
}

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public OnDragNotification onDragFinished;
    public OnDragNotification onMomentumMove;

    bool mStartKept;
    Vector3 mStartPosition;
    Vector2 mStartOffset;

    protected virtual void Awake() { KeepStart(); }

    void KeepStart()
    {
        if (mStartKept) return;
        mStartKept = true;
        mStartPosition = transform.localPosition;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) mStartOffset = panel.clipOffset;
    }

    /// <summary>
    /// This stub puts the view back where it stood when first kept; NGUI's moves it to the
    /// content's edge set by contentPivot.
    /// </summary>
    public void ResetPosition()
    {
        KeepStart();
        SpringPanel spring = GetComponent<SpringPanel>();
        if (spring != null) spring.enabled = false;
        transform.localPosition = mStartPosition;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = mStartOffset;
    }

    // No scroll bars here to follow the position.
    public void UpdatePosition() { }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    protected virtual void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, Mathf.Clamp01(strength * Time.unscaledDeltaTime));
        if (Vector3.Distance(after, target) < 0.01f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector2 offset = panel.clipOffset;
            panel.clipOffset = new Vector2(offset.x - (after.x - before.x), offset.y - (after.y - before.y));
        }
    }
}

/// <summary>
/// Empty here, so dragging scrolls and moves nothing, unlike NGUI's.
/// </summary>
public class UIDragScrollView : MonoBehaviour
{
}

public class UIDragDropItem : MonoBehaviour
{
}
