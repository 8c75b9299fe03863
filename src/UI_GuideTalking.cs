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
        var _sheetRow = SheetManager.singleton.FindByIndex(_index);

        m_name.text = _sheetRow.AvatarName;
        m_content.text = _sheetRow.TextContent;
        m_headIcon.spriteName = _sheetRow.AvatarImage;
    }
}
