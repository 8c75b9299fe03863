/************************************************************
功能：
倒计时 当时间到零时 停止倒计时
************************************************************/
using UnityEngine;

public class textext : MonoBehaviour
{

    public UILabel countDown;
    public int endTime;			//剩余秒数

    public int currentTime;
    public int startTime;
    public int second;
    public int minute;
    private string time_Minute;
    private string time_Tiamo;
    private string time_back;
    public GameObject uipanel;

    void Start()
    {
    }

    void Update()
    {
        if(uipanel.activeSelf)
        { 
        // Uses currentTime from the previous frame, since it is refreshed below. For example,
        // startTime 125 and currentTime 5 give 120, which splits into minute 2 and second 0.
        endTime = Mathf.Max(startTime - currentTime, 0);
        second = endTime % 60;		//秒
        minute = endTime / 60;		//分
        // Time.fixedTime rounded up to whole seconds.
        currentTime = Mathf.CeilToInt(Time.fixedTime);
        if (minute >= 10)
        {
            time_Minute = "00:";
        }
        else
        {
            time_Minute = "00:0";
        }
        if (second < 10)
        {
            time_Tiamo = ":0";
        }
        else
        {
            time_Tiamo = ":";
        }
        // Minute 2 and second 5 give "00:02:05" followed by the suffix, while minute 12 gives
        // "00:12:".
        time_back = time_Minute + minute + time_Tiamo + second + " 后免费";

    }
        // Runs even while uipanel is inactive, reapplying the text built last.
        countDown.text = time_back;


        if (endTime < 0)
        {
            endTime = 0;
        }
    }
}
