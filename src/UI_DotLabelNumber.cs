/*
 * Exposes the text of three NGUI labels as string properties that read and write them directly.
 */
using UnityEngine;

public class UI_DotLabelNumber : MonoBehaviour
{
    public UILabel m_text;
    public UILabel m_number;
    public UILabel m_plusNumber;
    public string Text
    {
        get { return m_text.text; }
        set { m_text.text = value; }
    }

    public string Number
    {
        get { return m_number.text; }
        set { m_number.text = value; }
    }

    public string PlusNumber
    {
        get { return m_plusNumber.text; }
        set { m_plusNumber.text = value; }
    }
}
