/// <summary>
/// 资源变化的来源（统计用）
/// </summary>
public enum AnalyzeType
{
	Unknow = 0,
	EnterGameAdd,		//  进入游戏赠送
	CombatIng,			//  战斗中获得
	Sweep,				//  扫荡
	RMBBuy,				//  充值购买
	BuyStoreGoods,		//  商店购买
	BuyItem,			//  购买道具
	BuyHPItem,			//  购买血瓶
	BuyMPItem,			//  购买蓝瓶
	UseXItem,			//  使用道具
	BuyPower,			//  购买体力
	AutoAddPower,		//  体力自动恢复
	BuyKey,				//  购买钥匙
	AutoAddKey,			//  钥匙自动恢复
	Exchange,			//  兑换
	Honor,				//  荣誉
	CollAchievementAword,	//  领取成就奖励
	CompoundGem,		//  合成宝石
	ChangeIcon,			//  更换头像
	VIP,				//  VIP
}
