/// <summary>
/// 引导类型, the Guide table's type column: 点击 a highlighted button, 点击屏幕 anywhere, or 对话.
/// </summary>
public enum GuideType
{
	Click = 0,
	ScreenClick = 1,
	Talk = 2,
}
