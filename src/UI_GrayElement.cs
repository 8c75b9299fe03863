/*
 * Tags an object with the atlas it belongs to and exposes its button, sprite and texture
 * components.
 */
using UnityEngine;

/// <summary>
/// 灰化功能
/// </summary>
public class UI_GrayElement : MonoBehaviour
{
	[Tooltip("所属图集")]
	public AtlasType m_atlasType = AtlasType.None;

	/// <summary>
	/// Each accessor calls GetComponent on every read and gives null when absent.
	/// </summary>
	public UIButton Button => GetComponent<UIButton>();

	public UISprite Sprite => GetComponent<UISprite>();

	public UITexture Texture => GetComponent<UITexture>();

	/// <summary>
	/// 所属图集
	/// </summary>
	public enum AtlasType
	{
		None,
		Skills,
		Icons,
		Buttons,
		Head,
		PlayerIcons
	}
}
