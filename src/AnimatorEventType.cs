/// <summary>
/// The category of an animation event: its code divided by 1,000,000.
/// </summary>
public enum AnimatorEventType
{
	Player = 1,					//攻击
	Particle = 2,				//粒子
	Attack_S = 3,				//死亡
	System_timeScale = 4,		//时间缩放
	System_CameraAnimation = 5,	//镜头动画
	Sound = 12,					//声音
}
