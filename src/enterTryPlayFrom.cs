/// <summary>
/// 进入试玩的来源界面
/// </summary>
public enum enterTryPlayFrom
{
	None = 0,
}
