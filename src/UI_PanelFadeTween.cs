/*
 * Tweens a UIPanel's clip width. It lerps fromValue to toValue, sets clip z to the result and
 * shifts centre x by minus half the remaining gap: toValue 100 at value 60 gives x -20.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UI_PanelFadeTween : UITweener
{
    UIPanel mPanel;
    public float fromValue;
    public float toValue;
    private UIPanel cachedpanel { get { return (null != mPanel) ? mPanel : mPanel = GetComponent<UIPanel>(); } }
    protected override void OnUpdate(float factor, bool isFinished)
    {
        float  fValue = Mathf.Lerp(fromValue, toValue, factor);
        Vector4 finalClip = cachedpanel.clipRange;
        finalClip.x = (toValue - fValue)*-0.5f;
        finalClip.z = fValue;
        mPanel.clipRange = finalClip;
    }
}
