/*
 * Shows a brief hint with text and an optional icon, reusing one shared instance built from the UI
 * manager's prefab under the top root. Each call restarts the scale, position and alpha tweens and
 * plays a sound; Finished destroys the object.
 */
using UnityEngine;

public class UI_Hint : MonoBehaviour
{
	public UILabel m_text;

	public UISprite m_icon;

	public TweenPosition m_tweenPosition;

	public TweenScale m_tweenScale;

	public TweenAlpha m_tweenAlpha;

	private static UI_Hint s_instance;

	public static void Show(string text, IconType iconType = IconType.None)
	{
		if (null == SingletonBehaviour<UI_Manager>.Instance.HintPrefab)
		{
			GlobalDebug.LogError("没有找到可用预设 HintPrefab");
			return;
		}
		if (null == s_instance)
		{
			s_instance = (Object.Instantiate(SingletonBehaviour<UI_Manager>.Instance.HintPrefab) as GameObject).GetComponent<UI_Hint>();
			UI_Manager.AddToTopRoot(s_instance.transform);
		}
		// Turns literal two-character \n sequences into real line breaks.
		s_instance.m_text.text = text.Replace("\\n", "\n");
		// None, or any unlisted value, gives an empty sprite name.
		string iconName = iconType switch
		{
			IconType.Hook => "Hook",
			IconType.Exclamation => "Exclamation",
			IconType.Gold => "StoreGold_0",
			_ => string.Empty,
		};
		s_instance.m_icon.spriteName = iconName;
		s_instance.m_tweenScale.ResetToBeginning();
		s_instance.m_tweenScale.SetStartToCurrentValue();
		s_instance.m_tweenScale.PlayForward();
		s_instance.m_tweenPosition.ResetToBeginning();
		s_instance.m_tweenPosition.SetStartToCurrentValue();
		s_instance.m_tweenPosition.PlayForward();
		s_instance.m_tweenAlpha.ResetToBeginning();
		AudioManager.Play(9);
	}

	/// <summary>
	/// Once destroyed, s_instance compares equal to null, so the next Show builds a fresh instance.
	/// </summary>
	public void Finished()
	{
		Object.Destroy(base.gameObject);
	}

	public enum IconType
	{
		None,
		Hook,
		Exclamation,
		Gold
	}
}
