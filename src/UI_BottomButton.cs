using UnityEngine;

public class UI_BottomButton : UI_MarkButton
{
	/// <summary>
	/// Identifies which bottom-menu entry this button opens.
	/// </summary>
	public UI_BottomMenuPanel.Type	type;
	public GameObject			m_selectedEffect;
	/// <summary>
	/// The red dot that marks something to do behind this button.
	/// </summary>
	public GameObject			m_redPointImage;
}
