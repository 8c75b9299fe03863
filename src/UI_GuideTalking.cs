using UnityEngine;

public class UI_GuideTalking : MonoBehaviour
{
    public UILabel m_name;

    public UILabel m_content;

    public UISprite m_headIcon;

    /// <summary>
    /// The name, text and head icon all come from one sheet row. The sprite name must exist in the
    /// atlas.
    /// </summary>
    public void Set(int _index)
    {
        var _sheetRow = SheetManager.Drama.FindByIndex(_index);

        m_name.text = _sheetRow.npc_name;
        m_content.text = _sheetRow.dial;
        m_headIcon.spriteName = _sheetRow.npc_pic;
    }

    /// <summary>
    /// A guide or tutorial row that carries its own text shows it as the content; name and head
    /// stay as they are.
    /// </summary>
    public void Set(string _content)
    {
        m_content.text = _content;
    }
}
