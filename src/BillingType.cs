/// <summary>
/// 计费种类：DataPool.RechargeBegin 的第一个参数，也是 GetNearestBilling 查找的商店页签
/// </summary>
public enum BillingType
{
	/// <summary>
	/// 元宝（钻石）充值：商店页签 1，RechargeDone 的计费种类 1
	/// </summary>
	Gold = 1
}
