/*
 * Tweens a UISlider's sliderValue by lerping fromValue to toValue with the tween factor, caching
 * the slider on first use.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class UI_SliderTween : UITweener
{
    UISlider mSlider;
    public float fromValue;
    public float toValue;
    private UISlider cachedSlider { get { return (null != mSlider) ? mSlider : mSlider = GetComponent<UISlider>(); } }
    protected override void OnUpdate(float factor,bool isFinished)
    {
        float  fValue = Mathf.Lerp(fromValue , toValue , factor);
        cachedSlider.sliderValue = fValue;
    }
}
