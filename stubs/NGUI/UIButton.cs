// Replacement for NGUI written for this project: UIButtonColor and UIButton, which runs its onClick list when clicked.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only holds the three colours; unlike NGUI's UIButtonColor, it never tints anything on hover,
/// press or disable.
/// </summary>
public class UIButtonColor : MonoBehaviour
{
    public Color hover = new Color(0.88f, 0.78f, 0.59f, 1f);
    public Color pressed = new Color(0.72f, 0.64f, 0.48f, 1f);
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    string mNormalSprite;

    public string normalSprite
    {
        get
        {
            if (mNormalSprite != null) return mNormalSprite;
            UISprite sprite = GetComponent<UISprite>();
            return sprite != null ? sprite.spriteName : null;
        }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }

    protected virtual void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}
