// Replacement for NGUI written for this project: UIRect, the base of widgets and panels, with its anchor points.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint(float relative) { this.relative = relative; }

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = (int)System.Math.Floor(absolute + 0.5f);
        }
    }

    public AnchorPoint leftAnchor { get; } = new AnchorPoint(0f);
    public AnchorPoint rightAnchor { get; } = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor { get; } = new AnchorPoint(0f);
    public AnchorPoint topAnchor { get; } = new AnchorPoint(1f);

    public abstract float alpha { get; set; }

    /// <summary>
    /// The anchors are only stored; nothing here moves or resizes the rect by them, as NGUI's
    /// UIRect does on its update.
    /// </summary>
    public void SetAnchor(Transform t)
    {
        leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
        leftAnchor.Set(0f, 0f);
        rightAnchor.Set(1f, 0f);
        bottomAnchor.Set(0f, 0f);
        topAnchor.Set(1f, 0f);
    }

    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        SetAnchor(go != null ? go.transform : null);
        leftAnchor.absolute = left;
        bottomAnchor.absolute = bottom;
        rightAnchor.absolute = right;
        topAnchor.absolute = top;
    }
}
