// Replacement for NGUI written for this project: widgets (UIWidget, UISprite, UILabel, UITexture) with UIFont and UIAtlas.
using UnityEngine;

public class UIWidget : UIRect
{
    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width { get { return mWidth; } set { mWidth = value < 2 ? 2 : value; } }
    public int height { get { return mHeight; } set { mHeight = value < 2 ? 2 : value; } }
    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        pos.x = (float)System.Math.Round(pos.x);
        pos.y = (float)System.Math.Round(pos.y);
        transform.localPosition = pos;
    }

    /// <summary>
    /// Only the box size is set here, with zero depth, while NGUI's collider update also moves the
    /// box centre onto the widget's drawn region, so results differ for any pivot other than the
    /// centre.
    /// </summary>
    public void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null) box.size = new Vector3(mWidth, mHeight, 0f);
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    [SerializeField] Type mType = Type.Simple;
    [SerializeField] float mFillAmount = 1f;

    public Type type { get { return mType; } set { mType = value; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
    UIAtlas mAtlas;
    [SerializeField] string mSpriteName;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMaterial;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
    public Material material { get { return mMaterial; } set { mMaterial = value; } }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    UIFont mFont;

    public string text { get { return mText; } set { mText = value ?? ""; } }
    public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
    public UIFont bitmapFont { get { return mFont; } set { mFont = value; } }
}

public class UIFont : MonoBehaviour
{
    [SerializeField] Font mDynamicFont;

    public Font dynamicFont { get { return mDynamicFont; } set { mDynamicFont = value; } }
}

/// <summary>
/// Holds no sprites or material here, unlike NGUI's atlas.
/// </summary>
public class UIAtlas : MonoBehaviour
{
}
