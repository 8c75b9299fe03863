/*
 * Pairs a text label with an optional icon placed just past the text's end; setting Icon to an
 * empty or null value hides the sprite instead.
 */
using UnityEngine;

public class UI_DotLabel : MonoBehaviour
{
    public UISprite m_icon;
    public UILabel m_text;

    public string Text
    {
        get { return m_text.text; }
        set { m_text.text = value.Replace("\\n", "\n"); }
    }

    public string Icon
    {
        get { return m_icon.spriteName; }
        set
        {
            if (string.IsNullOrEmpty(value))
            {
                m_icon.gameObject.SetActive(false);
            }
            else
            {
                m_icon.gameObject.SetActive(true);
                m_icon.spriteName = value;
                // The icon's x is computed from the label's current width only when Icon is set,
                // so set Text first.
                m_icon.transform.localPosition = Vector3.right *
                    (m_text.transform.localPosition.x + m_text.width);
            }
        }
    }


    private void Reset()
    {
        m_text = GetComponentInChildren<UILabel>();
        m_icon = GetComponentInChildren<UISprite>();
    }

    [ContextMenu("Hide Icon")]
    public void HideIcon()
    {
        Icon = string.Empty;
    }

}
