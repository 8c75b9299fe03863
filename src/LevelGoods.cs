/*
 * Builds the decorative goods icons and page backgrounds for the level map from the LevelGoods
 * sheet and scrolls them at reduced speed behind the scroll view. Init runs once: it clones the
 * Icon and BG templates for each row, attaches an optional animation, hides the templates and
 * records the scroll content's x. LateUpdate then moves the two layers by a fraction of each
 * change in that x, giving a parallax offset.
 */
using UnityEngine;

public class LevelGoods : MonoBehaviour
{
    GameObject icon;
    GameObject bg;
    bool m_bInited = false;
    Transform m_ScrollViewContent;
    Transform m_iconContent;
    Transform m_bgContent;

    /// <summary>
    /// Horizontal width of one sort page; icons and backgrounds are offset by multiples of it.
    /// </summary>
    int m_iInterval = 1280;

    /// <summary>
    /// Fractions of each scroll delta applied to the icon layer and the background layer.
    /// </summary>
    float m_fMoveSpeedFactor_Icon = 0.15f;
    float m_fMoveSpeedFactor_BG = 0.1f;

    float m_position = 0;

    public void Init(Transform scrollViewContent)
    {
        if (m_bInited)
            return;

        m_ScrollViewContent = scrollViewContent;

        m_iconContent = transform.FindChild("Goods");

        m_bgContent = transform.FindChild("BGS");

        icon = m_iconContent.FindChild("Icon").gameObject;

        bg = m_bgContent.FindChild("BG").gameObject;


        SheetManager.LevelGoodsRow[] all = SheetManager.LevelGoods.GetAll();

        int memoryPage = 0;
        for (int i = 0; i < all.Length; i++)
        {
            GameObject go = SelectLevelManager.CloneByBrother(icon);
            // x is price plus the page offset and y is buyID. For example, sort 2 with price 300
            // gives x = 300 + 1280 = 1580.
            go.transform.localPosition = new Vector3(all[i].price + m_iInterval * (all[i].sort - 1), all[i].buyID);
            UISprite us = go.transform.GetComponent<UISprite>();
            us.spriteName = all[i].name;
            us.MakePixelPerfect();
            AddAnimation(all[i], go);
            // A background is cloned whenever a row's sort exceeds the last page seen, and it is
            // placed at the previous page's offset. Rows in ascending sort order 1, 1, 2 give
            // backgrounds at 0 and 1280.
            if (memoryPage < all[i].sort)
            {
                GameObject bgObj = SelectLevelManager.CloneByBrother(this.bg);
                bgObj.transform.localPosition = new Vector3(memoryPage * m_iInterval, 0f, 0f);
                memoryPage = all[i].sort;
            }
        }

        icon.SetActive(false);

        bg.SetActive(false);

        m_bInited = true;

        // Baseline for LateUpdate's delta. LateUpdate reads m_ScrollViewContent, so it depends on
        // Init having run.
        m_position = scrollViewContent.localPosition.x;
    }


    private void LateUpdate()
    {
        // Example: the content moves from 0 to -100, so icons shift -15 and backgrounds -10, and
        // the baseline becomes -100.
        float X = m_ScrollViewContent.localPosition.x - m_position;
        if (X != 0)
        {
            SetPositionX(X * m_fMoveSpeedFactor_Icon, m_iconContent);
            SetPositionX(X * m_fMoveSpeedFactor_BG, m_bgContent);
            m_position = m_ScrollViewContent.localPosition.x;
        }

    }

    private void SetPositionX(float moveSpeed, Transform goodsContent)
    {
        Vector3 _pos = goodsContent.localPosition;
        _pos.x += moveSpeed;
        goodsContent.localPosition = _pos;
    }

    private void AddAnimation(SheetManager.LevelGoodsRow Item, GameObject obj)
    {
        // goodsID picks the animation and type holds its comma-separated parameters. Ids other
        // than 1 and 2, or a wrong parameter count, add nothing; non-numeric parts make Parse
        // throw.
        AnimationType animationType = (AnimationType)(Item.goodsID);
        string[] strs = Item.type.Split(new char[] { ',' });

        switch (animationType)
        {
            case AnimationType.Breath:
                if (strs.Length == 2)
                    SelectLevelManager.CheckCompment<BreathAnimation>(obj).Play(int.Parse(strs[0]), int.Parse(strs[1]));
                break;

            case AnimationType.Rotation:
                if (strs.Length == 1)
                {
                    // The value becomes the tween duration, so it is the seconds per full turn
                    // around z; zero skips the tween.
                    float speed = float.Parse(strs[0], System.Globalization.CultureInfo.InvariantCulture);
                    if (speed == 0)
                        break;

                    TweenRotation _TR = SelectLevelManager.CheckCompment<TweenRotation>(obj);
                    _TR.ResetToBeginning();
                    _TR.from = Vector3.forward;
                    _TR.to = Vector3.forward * 360;
                    _TR.duration = speed;
                    _TR.style = UITweener.Style.Loop;
                    _TR.PlayForward();
                }
                break;

            default: break;
        }
    }

    public enum AnimationType
    {
        Rotation = 1,
        Breath = 2,
    }
}
