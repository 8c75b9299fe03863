/*
 * Shows and hides this icon element by playing its alpha tween forward or in reverse.
 */
using UnityEngine;

public class UI_FirstPayIconTalking : UI_IconTalkingBase
{

    public GameObject m_borderAlphaMask;

    public TweenAlpha tweenAlpha;

    public override void Show()
    {
        tweenAlpha.PlayForward();
    }

    public override void Hide()
    {
        tweenAlpha.PlayReverse();
    }
}
