/*
 * Switches either a UISprite's sprite name or a UIButton's normal sprite between the on and off
 * names, as m_switchType selects; enableFlag and ResetSize act only on the UISprite.
 */
using UnityEngine;

/// <summary>
/// 快速切换显示状态下的显示文件。满足UIsprite及UIButton的切图需求
/// </summary>
public class UI_SwitchSprite : MonoBehaviour {
    public enum Type
    {
        Sprite,
        Button,
    }

    /*应用属性*/
    public Type m_switchType;

    /*切换(ON/OFF状态显示的spritename，如果没有利用到的话，请为空)*/
    public string m_onSpriteName, m_offSpriteName;

    /*存放图片类进行引用*/
    [Space(30)]
    [SerializeField]
    private UISprite uisprite;

    /*存放UIButton型显示*/
    [SerializeField]
    private UIButton uibutton;


    /// <summary>
    /// 属性设置input，利用此项进行图片切换
    /// </summary>
    public bool switchItem
    {
        set
        {
            switch (m_switchType)
            {
                case Type.Sprite:
                    {
                        // The components are fetched here when the serialized references are
                        // empty, so the setter works even if Reset never ran.
                        if (null == uisprite)
                            uisprite = GetComponent<UISprite>();

                        uisprite.spriteName = value ? m_onSpriteName : m_offSpriteName;
                        break;
                    }
                case Type.Button:
                    {
                        if (null == uibutton)
                            uibutton = GetComponent<UIButton>();

                        uibutton.normalSprite = value ? m_onSpriteName : m_offSpriteName;
                        break;
                    }
            }

        }
    }

    public bool enableFlag
    {
        set
        {
            // Unlike switchItem, this and ResetSize use the stored uisprite reference without
            // fetching it.
            uisprite.enabled = value;
        }
    }

    public void ResetSize()
    {
        uisprite.MakePixelPerfect();
    }

    void Reset()
    {
        // Either reference stays null when that component is absent.
        uisprite = GetComponent<UISprite>();
        uibutton = GetComponent<UIButton>();
    }
}
