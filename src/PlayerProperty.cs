/*
 * Holds one avatar's combat values plus its command and result objects; CallActionOnce hands the
 * command to FunctionCombat only for skill use.
 */
using UnityEngine;
using Heluo.Data;

//战斗数据保存
public class PlayerProperty
{
    public CPlayerPropValues m_basicProp;
    public CPlayerOut_Update CallbackOut = new CPlayerOut_Update();//三方系统获取（技能,回血,切换角色）

    public CPlayerCall_In CallIn = new CPlayerCall_In();//指令
    public CPlayerCall_Out CallMotion = new CPlayerCall_Out();//给ui用的结果（第一次攻击，动作，点击UI，updateimformation）

    public void UpdateEveryFrame()
    {
    }

    public void CallActionOnce()
    {
        if (CallIn.CallMotionType == CPlayerCall_In.PlayerMotionType.PlayerUseSkill)
        {
            FunctionCombat.UseSkillOnce(CallIn, CallMotion);
        }
    }

	public bool IsActiveGoldAvatar()
	{
		// The mode ID sits at the avatar's position in avatarOrder; values above 1005 count as
		// gold.
		if (DataPool.Player.mainMenuAvatarModeIDs[DataPool.Player.avatarOrder.IndexOf(this.m_basicProp.ID)] > 1005)
		{
			return true;
		}
		return false;
	}
}
