/*
 * Tweens a UISprite's fill amount by lerping from "from" to "to" with the tween factor. For
 * example, factor 0.5 between 0.2 and 0.8 gives 0.5.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UI_FillAmountTween : UITweener
{
    [Range(0, 1)]
    public float from;
    [Range(0, 1)]
    public float to;
    UISprite sprite;
    private UISprite cachedSprite { get { return (null != sprite) ? sprite : sprite=GetComponent<UISprite>(); } }
    public float value { get { return cachedSprite.fillAmount; } set { cachedSprite.fillAmount = value; } }
    protected override void OnUpdate(float factor, bool isFinished)
    {
        float  fValue = Mathf.Lerp(from, to, factor);
        cachedSprite.fillAmount = fValue;
    }
}
