/*
 * Runs one-shot delayed callbacks. Create stores a Timer under a new id in a static dictionary,
 * spawns a persistent GameObject with an EventTimer on it, and starts a coroutine there. The
 * coroutine polls each frame until the deadline passes or the entry disappears. On time-out it
 * invokes the action and calls Delete, which destroys the host object and removes the entry.
 * Calling Delete earlier cancels the timer and can optionally fire the callback first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventTimer : MonoBehaviour
{
    struct Timer
    {
        /// <summary>
        /// Absolute deadline in seconds, measured on the unscaled or the scaled clock depending on
        /// isUnScale.
        /// </summary>
        public float count;
        public UnityEngine.Events.UnityAction m_action;
        /// <summary>
        /// Host object for the coroutine; destroying it also stops the coroutine.
        /// </summary>
        public GameObject gameObject;
        public bool isUnScale;

    }

    static Dictionary<int, Timer> m_timerList = new Dictionary<int, Timer>();
    /// <summary>
    /// Source of timer ids, which are handed out as 0, 1, 2 and so on.
    /// </summary>
    static int num = 0;

    static int number
    {
        // Post-increment returns the current value and then advances it, so each read yields a new
        // id.
        get { return num++; }
    }
    /// <summary>
    /// 创建一个事件定时器
    /// </summary>
    /// <param name="c">时间5秒</param>
    /// <param name="action">时间结束后触发的事件</param>
    /// <param name="isUnScale">是否不受timescales影响</param>
    /// <returns></returns>
    public static int Create(float c, UnityEngine.Events.UnityAction action,bool isUnScale = true)
    {
        int id = number;
        Timer timer;
        timer.isUnScale = isUnScale;
        // Stores an absolute deadline. With unscaled time at 10.0 and c = 5, the timer fires once
        // Time.unscaledTime reaches 15.0.
        timer.count = isUnScale?(Time.unscaledTime + c ):(Time.time + c);
        timer.m_action = action;
        timer.gameObject = new GameObject(string.Format("TimerObject[{0}]", id));
        // Keeps the host object, and so the coroutine, alive across scene loads.
        GameObject.DontDestroyOnLoad(timer.gameObject);
        m_timerList.Add(id, timer);
        // The entry is added before the coroutine starts, because TimeTick's loop ends at once if
        // the id is missing.
        timer.gameObject.AddComponent<EventTimer>().StartCoroutine(TimeTick(id));
        return id;
    }
    /// <summary>
    /// 销毁事件定时器
    /// </summary>
    /// <param name="key">定时器ID</param>
    /// <param name="excuteCallback">是否执行回调</param>
    public static void Delete(int key,bool excuteCallback=false)
    {
        if (m_timerList.ContainsKey(key))
        {
            if (excuteCallback)
            {
                if (null != m_timerList[key].m_action)
                {
                    // The callback runs before the host is destroyed and the entry is removed, so
                    // inside the callback Exist(key) is still true.
                    m_timerList[key].m_action();
                }
            }
            if (null != m_timerList[key].gameObject)
            {
                GameObject.Destroy(m_timerList[key].gameObject);
            }
            m_timerList.Remove(key);
        }
    }


    public static bool Exist(int key)
    {
        return m_timerList.ContainsKey(key);
    }

    static IEnumerator TimeTick(int id)
    {
        // Waits while the entry exists and its chosen clock hasn't reached the deadline. The loop
        // also ends if Delete removed the entry.
        while (m_timerList.ContainsKey(id)&&!(m_timerList[id].isUnScale?(Time.unscaledTime>=m_timerList[id].count):(Time.time>=m_timerList[id].count)) )
        {
            yield return null;
        }
        // Skips the callback when the timer was deleted while waiting.
        if (m_timerList.ContainsKey(id))
        {
            //time out tick callback
            m_timerList[id].m_action();
            // Passes the default false, so the action invoked just above does not run a second
            // time.
            Delete(id);
        }
    }
}
