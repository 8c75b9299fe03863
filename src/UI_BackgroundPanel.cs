/*
 * Shows or hides a background panel and tints its mask texture: plain white while in battle,
 * otherwise the color set in the inspector.
 */
using UnityEngine;

public class UI_BackgroundPanel : UI_BasePanel
{
    public UITexture m_backgroundMask = null;

    public Color m_backgroundColor1;
    private bool m_isInBattle;
    public bool isInBattle
    {
        get { return m_isInBattle; }
        set
        {
            m_isInBattle = value;
        }
    }

    public override void Show()
    {
        this.gameObject.SetActive(true);
    }

    public override void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public override void Refresh()
    {
        // The isInBattle setter only stores the flag, so Refresh must run after it changes before
        // the tint updates.
        m_backgroundMask.color = isInBattle == true ? Color.white : m_backgroundColor1;
    }
}
