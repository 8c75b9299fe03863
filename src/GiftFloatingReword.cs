/*
 * Counts down to a floating gift once a second of real time and switches to a claimable look at
 * zero. Init picks a tier from the configured maximum minus the player's last floating id. It then
 * starts from that tier's countTime less the seconds since the saved timestamp. Reset restarts
 * only after the gift became claimable. The remaining seconds live in a static field shared by
 * every instance.
 */
using UnityEngine;
using static SheetManager;
using UnityEngine.Events;

public class GiftFloatingReword : MonoBehaviour
{
    public static int time;
    public UILabel lab_time;
    public GameObject eff_canReword;
    public TweenRotation titleAnimation;
    private bool isReword;
    private float stamp;
    private int floatingId;
    public UnityAction eventRefresh;

    public void Init()
    {

        // For example, a maximum of 5 and a last id of 2 select tier 3; a negative result leaves
        // the countdown idle.
        floatingId = SheetManager.Others.FindByName("RedPacketOwnMaxNum").BaseValueNum
            - DataPool.Player.m_lastOnlineRewordFloatingId;

        // A negative last id hides the gift, but the rest of Init still runs.
        if (DataPool.Player.m_lastOnlineRewordFloatingId<0) {
            this.gameObject.SetActive(false);
        }

        if (floatingId >= 0)
            time = SheetManager.RedPacketConfig.FindByownCount(floatingId).countTime - GetPassTime();
        isReword = false;
        RewrodUI(false);
    }

    void Update()
    {
        // eventRefresh is raised every frame until the gift is claimable.
        if (!isReword)
            Refresh();
    }

    public void Refresh()
    {
        RefreshTime();
        if (eventRefresh != null)
            eventRefresh.Invoke();
    }

    private void RefreshTime()
    {
        // realtimeSinceStartup is unaffected by Time.timeScale, so the countdown keeps going while
        // game time is paused.
        if (floatingId >= 0 && Time.realtimeSinceStartup >= stamp + 1f)
        {
            time--;
            stamp = Time.realtimeSinceStartup;
            time = time < 0 ? 0 : time;
            SetTime();
            if (time <= 0)
            {
                isReword = true;
                RewrodUI(true);
            }

        }
    }

    public bool CanReword()
    {
        return isReword;
    }

    public void Reset()
    {
        if (!isReword) return;
        isReword = false;
        Init();

    }
    /// <summary>
    /// 设置剩余时间
    /// </summary>
    private void SetTime()
    {
        // For example, 125 seconds shows as 02:05.
        lab_time.text = string.Format("{0:D2}:{1:D2}", (time / 60), (time % 60));
    }


    private void RewrodUI(bool canReword)
    {
        eff_canReword.SetActive(canReword);
        lab_time.gameObject.SetActive(!canReword);
        if (canReword)
        {
            this.titleAnimation.enabled = true;
        }
        else
        {
            this.titleAnimation.enabled = false;
            // The tween leaves the title rotated, so its angle is zeroed when the tween is turned
            // off.
            this.titleAnimation.gameObject.transform.localEulerAngles = Vector3.zero;
        }

        if (eventRefresh != null)
            eventRefresh.Invoke();
    }

    /// <summary>
    /// 获取已经经过的秒数
    /// </summary>
    /// <returns></returns>
    private int GetPassTime()
    {
        // The saved string must hold DateTime ticks, or long.Parse throws.
        System.DateTime startTime = new System.DateTime(long.Parse(DataPool.Player.m_lastOnlinRewordFloatingTime));
        System.TimeSpan sp = System.DateTime.Now.Subtract(startTime);
        return (int)sp.TotalSeconds;
    }
}
