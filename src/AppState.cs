/*
 * Keeps the whole player save as one string under a single PlayerPrefs key, empty when none
 * exists.
 */
using UnityEngine;

/// <summary>
/// 本地存档：玩家数据字符串保存在PlayerPrefs里，进程退出后仍在
/// </summary>
public class AppState
{
	private const string PlayerKey = "Player";

	public string Player
	{
		get { return PlayerPrefs.GetString(PlayerKey, string.Empty); }
		set
		{
			PlayerPrefs.SetString(PlayerKey, value);
			// Flushes to disk on every set.
			PlayerPrefs.Save();
		}
	}
}
