// The game's log helper: errors and warnings written through the engine's Debug.
using UnityEngine;

public static class GlobalDebug
{
	public static void LogError(object message)
	{
		Debug.LogError(message);
	}

	public static void LogWarning(object message)
	{
		Debug.LogWarning(message);
	}
}
