/// <summary>
/// 成就类型，存档里以整数保存（NewAchData.m_type）
/// </summary>
public enum AchType
{
	GotGold = 0,				//  获得金币
	AvatarLevel,				//  捕将等级
	KillMoster,					//  杀怪数
	LevelPass,					//  通关
	CombatPower,				//  战斗力
	SignIn,						//  签到
	SpendDiamond,				//  消费钻石
	EndlessLevelPass,			//  无尽关卡
	EquipmentStrengthen,		//  装备强化
	EquipmentOrangeStarCount,	//  橙色装备数
	UpgradeSkillCount,			//  技能升级次数
	SalutationLevel,			//  交流大厅等级
	AvatarCount,				//  捕将数量
	SoloLevelPass,				//  单挑关卡
	BirdEggOrangeStarCount,		//  橙色鸟蛋数
	RankLevel,					//  排位等级
	GoldGemHuntingCount,		//  金币猎宝次数
	DiamondGemHuntingCount,		//  钻石猎宝次数
	BirdEggCompose,				//  鸟蛋合成
}
