/*
 * Shows one star of a level-success panel. SetStar stores whether it is unlocked and shows its
 * description, and PlayAni later turns on the effect, plays a sound and starts a coroutine that
 * waits, shakes, reveals the mark sprite and sets the star sprite. The _played flag lets PlayAni
 * run once per SetStar call.
 */
using UnityEngine;
using System.Collections;

public class UnlockStarComponent : MonoBehaviour
{
    public bool isUnlocked
    {
        get
        {
            return _unlocked;
        }
    }

    public bool haveShowed
    {
        get
        {
            return _played;
        }
    }

    public UI_LevelSuccessPanel levelSuccessPanel;
    public UISprite starSprite;
    public UISprite markSprite;
    public UILabel descriptionLabel;
    public GameObject effectRoot;
    public UI_Shake shakeComponent;
    public float shakeDelay = 0.3f;
    public float showMarkDelay = 0.3f;

    private const string UNLOCK_STAR_SPRITE = "StarBig";
    private const string LOCK_STAR_SPRITE = "StarBig2";
    private const string LOCK_SPRITE = "Gou1_A";
    private const string UNLOCK_SPRITE = "Gou1_B";
    private bool _unlocked = false;
    private bool _played = false;

    // Use this for initialization
    void Awake()
    {
        // Effect, mark and description start hidden, so nothing shows until SetStar and PlayAni
        // run.
        effectRoot.gameObject.SetActive(false);
        markSprite.gameObject.SetActive(false);
        descriptionLabel.gameObject.SetActive(false);
        _unlocked = false;
        _played = false;
    }

    // UI被删除，协程不会被移除，可能会由于字段为空导致报错
    void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// 设置星星状态，但不是真正的显示，要等集满动画完成
    /// </summary>
    public void SetStar(bool bUnlock, string strDesc)
    {
        _unlocked = bUnlock;
        // Clearing _played lets PlayAni animate again after the star is set anew.
        _played = false;

        descriptionLabel.text = strDesc;
        descriptionLabel.gameObject.SetActive(true);
    }

    /// <summary>
    /// 设置星星精灵
    /// </summary>
    public void SetStarSprite()
    {
        starSprite.spriteName = _unlocked ? UNLOCK_STAR_SPRITE : LOCK_STAR_SPRITE;
        effectRoot.SetActive(false);
    }

    /// <summary>
    /// 当收集满时，就可以播放动画了
    /// </summary>
    public void PlayAni()
    {
        // Repeat calls do nothing until SetStar clears the flag.
        if (_played)
            return;

        _played = true;
        effectRoot.gameObject.SetActive(true);
        AudioManager.Play(15);
        StartCoroutine(ShowMark());
    }

    /// <summary>
    /// 显示png
    /// </summary>
    private IEnumerator ShowMark()
    {
        // The mark appears after shakeDelay plus showMarkDelay, 0.6 seconds with the defaults.
        yield return new WaitForSeconds(shakeDelay);

        // The shake is optional; without it only the two waits run.
        if (shakeComponent != null)
            shakeComponent.Play();

        yield return new WaitForSeconds(showMarkDelay);

        markSprite.gameObject.SetActive(true);

        markSprite.spriteName = _unlocked ? LOCK_SPRITE : UNLOCK_SPRITE;

        // The star sprite changes only at the end of the animation, and this call also hides
        // effectRoot again.
        SetStarSprite();
    }
}
