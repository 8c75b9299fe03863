/// <summary>
/// 礼包种类：取值即 GiftPakegeModel.pakegeIds 的下标（礼包ID减3），INVALID 表示没有礼包
/// </summary>
public enum GIFTPAKEGE
{
	ROLE,
	WING,
	KAPO,
	ONE,
	INVALID
}
