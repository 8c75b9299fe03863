/*
 * Lazily creates a single shared instance that stores the offset in seconds between a server
 * timestamp and local time.
 */
using System;
public class SGTimeManage
{
    private int delatSeverTime;
	private static  SGTimeManage _instance; 
	public SGTimeManage()
	{
			
		
	}
	
	public static SGTimeManage Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new SGTimeManage();
			}
			return _instance;
		}
	}
	
	//设置时间差
	public void SetDeltaSeverTime(uint Sec)
	{
        // For example, a server time of 1000 and a local time of 990 give an offset of 10.
        delatSeverTime = (int)Sec - GetTimeStamp();
	}
	
	//获得时间戳
	public static int GetTimeStamp()
	{
		// DateTime.Now is local time, so the count includes the local zone offset.
		TimeSpan Span = (DateTime.Now - new DateTime(1970,1,1,0,0,0,0));
		return (int)Span.TotalSeconds;
	}
}
