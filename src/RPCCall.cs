/*
 * Enters the game from the local save. rpcEnterGame makes sure the data-change callbacks exist and
 * initializes DataPool. It then rebuilds the player from the save string through LoadPlayer, or
 * starts a new one when that returns null. Finally it upgrades the player's save version and hands
 * the player to DataPool.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 进入游戏的请求。游戏服务器不在这里：玩家数据从本地存档(AppState)读回，没有存档就新建玩家
/// </summary>
public class RPCCall : SingletonBehaviour<RPCCall>
{
	public void rpcEnterGame()
	{
		// 数据变化的回调挂在同一个全局物体上
		if (SingletonBehaviour<RPCRet>.Instance == null)
		{
			gameObject.AddComponent<RPCRet>();
		}

		DataPool dataPool = SingletonBehaviour<DataPool>.Instance;
		// 体力、钥匙的上限和恢复速度：新建玩家时要用
		dataPool.InitData();

		PlayerUnit player = LoadPlayer(dataPool.appState.Player);
		if (player == null)
		{
			player = new PlayerUnit();
		}
		// 存档版本升级（新玩家从版本0开始）
		player.VersionChange();
		dataPool.playerUnit = player;
	}

	/// <summary>
	/// 存档字符串还原成玩家数据（与DataPool.SaveData的替换相反）；没有存档或读不出来返回null
	/// </summary>
	public static PlayerUnit LoadPlayer(string save)
	{
		if (string.IsNullOrEmpty(save))
		{
			return null;
		}
		// Both replacements must run before parsing: '@' turns back into ':' and '|' back into a
		// double quote.
		string jsonString = save.Replace('@', ':');
		jsonString = jsonString.Replace('|', '\"');
		try
		{
			return JsonMapper.ToObject<PlayerUnit>(jsonString);
		}
		catch (System.Exception e)
		{
			Debug.LogError("load player failed: " + e.Message);
			return null;
		}
	}
}
