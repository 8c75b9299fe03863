/// <summary>
/// 页面编号: the page ids sent with StatisticsManager.navigatePage.
/// </summary>
public enum UIFrame
{
	Cover = 0,
}
