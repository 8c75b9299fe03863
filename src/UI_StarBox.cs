/*
 * Sets the button's normal sprite to "Cube" followed by the index, and toggles the star object.
 */
using UnityEngine;

public class UI_StarBox : UI_MarkButton
{
    public GameObject m_starObject;

    public void Set(int _index, bool _isActive)
    {
        uibutton.normalSprite = string.Format("Cube{0}", _index);
        m_starObject.SetActive(_isActive);
    }
}
