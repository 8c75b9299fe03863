/*
 * Holds the title and body labels for one help entry.
 */
using UnityEngine;

public class UI_HelpContent : MonoBehaviour
{
	public UILabel m_content;

	public UILabel m_title;
}
