/*
 * Handlers for changes to the player's data. Each of the four update handlers ignores its argument
 * and only redraws the bottom wealth bar. The two shortfall handlers show a hint with an
 * exclamation icon, its text passed through CommonFunc.getCN first.
 */
using UnityEngine;

/// <summary>
/// 玩家数据变化后的回调：刷新货币栏上的数值，数量不够时提示
/// </summary>
public class RPCRet : SingletonBehaviour<RPCRet>
{
	public void rpc_UpdateMoney(EncryptInt32 money)
	{
		RefreshWealthPanel();
	}

	public void rpc_UpdateRMB(EncryptInt32 rmb)
	{
		RefreshWealthPanel();
	}

	public void rpc_UpdatePower(EncryptInt32 power)
	{
		RefreshWealthPanel();
	}

	public void rpc_UpdateKey(int key)
	{
		RefreshWealthPanel();
	}

	public void rpc_PromptNotEnoughPower()
	{
		UI_Hint.Show(CommonFunc.getCN("体力不足"), UI_Hint.IconType.Exclamation);
	}

	public void rpc_PromptNotEnoughKey()
	{
		UI_Hint.Show(CommonFunc.getCN("钥匙不足"), UI_Hint.IconType.Exclamation);
	}

	/// <summary>
	/// 货币栏显示着才刷新
	/// </summary>
	void RefreshWealthPanel()
	{
		if (UI_Manager.IsPanelActive(UI_Manager.PanelType.BottomWealthPanel))
		{
			UI_Manager.GetPanel<UI_BottomWealthPanel>(UI_Manager.PanelType.BottomWealthPanel).Refresh();
		}
	}
}
