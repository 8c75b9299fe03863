using UnityEngine;

/// <summary>
/// 本地缓存的设置: the sound switches of the welcome screen, kept on the device (PlayerPrefs) apart
/// from the player's save, so they hold across restarts. Both start open.
/// </summary>
public class CachedData
{
	public bool isEffectOpen
	{
		get { return PlayerPrefs.GetInt("isEffectOpen", 1) == 1; }
		set { PlayerPrefs.SetInt("isEffectOpen", value ? 1 : 0); }
	}

	public bool isVoiceOpen
	{
		get { return PlayerPrefs.GetInt("isVoiceOpen", 1) == 1; }
		set { PlayerPrefs.SetInt("isVoiceOpen", value ? 1 : 0); }
	}
}
