/*
 * Shows an achievement popup with the icon for the given AchType, plays its tween forward and a
 * sound, then starts a 3-second timer that plays the tween in reverse. One view is instantiated
 * under the UI root on the first Show and reused after that; the static timer id and the cached
 * close callback are shared by all calls.
 */
using UnityEngine;

public class UI_AchievementHint : MonoBehaviour
{
	public UISprite			m_icon;
	public UILabel			m_title;
	public UILabel			m_summary;
	public UI_TweenGroup	m_tweenGroup;

	// Popup effect
	static int	s_popupTimer;

	// Cache
	static UI_AchievementHint Instance = null;

	private static UnityEngine.Events.UnityAction	_function;

	public static void Show(AchType type, int level)
	{
		if (null == Instance)
		{
			Instance = Object.Instantiate(SingletonBehaviour<UI_Manager>.Instance.m_achievementHintSource).GetComponent<UI_AchievementHint>();
			UI_Manager.AddTo(Instance.transform, UI_Manager.UIRoot.transform);
		}

		Instance.m_icon.spriteName	= CommonFunc.GetAchIconName(type);

		// Interrupt any pending timer
		if (EventTimer.Exist(s_popupTimer))
		{
			EventTimer.Delete(s_popupTimer);
		}

		float	duration	= 3f;	// Always 3 seconds to stay
		// Create close timer
		if (null == _function)
		{
			_function	=	() =>
							{
								Instance.Hide();
							};
		}
		s_popupTimer		=	EventTimer.Create(duration, _function);

		// Effect
		Instance.m_tweenGroup.PlayForward();

		// Audio feedback
		AudioManager.Play(AudioManager.SystemOperationSfx.AchievementUp);
	}

	public void Hide()
	{
		m_tweenGroup.PlayReverse();
	}

}
