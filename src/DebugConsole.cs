using UnityEngine;

/// <summary>
/// The game's log: messages go to the engine's console.
/// </summary>
public static class DebugConsole
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}

	public static void LogError(object message)
	{
		Debug.LogError(message);
	}
}
