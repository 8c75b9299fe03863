/// <summary>
/// 弹出礼包的来源条件：不是界面跳转的来源（NodeType之后的取值），用作 UI_Manager.PopupGiftPakege 的 from
/// </summary>
public enum eGiftShowConditionType
{
	PASS_LEVEL_5 = 20,
	PASSIVE_GIFT = 21,
	QUIT_LEVEL = 22
}
