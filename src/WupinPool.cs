/*
 * Pools pre-made clones of one prefab for drop pickups. Each clone is tracked by a WupinData entry
 * that moves between the unused and used lists, while array keeps every entry so Release can
 * destroy them. GetInstance first reclaims used entries whose objects were deactivated. Play then
 * positions the entry and records its start time. UpdateWupin, when called, pulls each active
 * entry toward GameGlobalInfo.character_topos. It deactivates the entry and shows a reward tip on
 * arrival, so a later GetInstance can reuse it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WupinData
{
    public GameObject gameObject;
    public Animator animator;
    /// <summary>
    /// Time.time when Play started this entry, read by UpdateWupin for the hold and the flight
    /// timing.
    /// </summary>
    public float sec;
    public string name;
    public int count;
    public Color color;
    public int quality;
    public WealthData.Type droptype;    //掉落物品的类型，拾取时按它发放
    public int dropindex;               //在这次掉落中的序号
}

public class WupinPool
{
    public GameObject prefab;
    public ArrayList array = new ArrayList();
    public ArrayList unused = new ArrayList();
    public ArrayList used = new ArrayList();
    public bool autoExtend = true;


    void Start()
    {

    }


    void Update()
    {

    }

    /// <summary>
    /// If Resources.Load finds nothing, prefab is null and the other overload creates no clones but
    /// still sets autoExtend.
    /// </summary>
    public void Init(string name, int count, bool ae = true)
    {
        GameObject prefab = Resources.Load(name, typeof(GameObject)) as GameObject;
        Init(prefab, count, ae);
    }

    public void Init(GameObject prefab, int count, bool ae = true)
    {
        this.prefab = prefab;

        if (this.prefab)
        {
            GameObject clone;
            for (int i = 0; i < count; i++)
            {
                clone = (GameObject)MonoBehaviour.Instantiate(this.prefab);

                WupinData data = new WupinData();
                data.gameObject = clone;
                data.animator = clone.GetComponent<Animator>();

                // Clones start inactive, the same state GetInstance treats as finished.
                clone.active = false;

                if (data.animator != null)
                    data.animator.StopPlayback();

                array.Add(data);
                unused.Add(data);
            }
        }

        autoExtend = ae;
    }

    /// <summary>
    /// 获得使用后可回收物体实例
    /// </summary>
    public WupinData GetInstance()
    {

        int count = used.Count;

        // After RemoveAt(i), stepping i and count back keeps the loop from skipping the entry that
        // shifted into slot i.
        for (int i = 0; i < count; i++)
        {
            WupinData data = (WupinData)used[i];
            if (!data.gameObject.active)
            {
                data.gameObject.active = false;
                used.RemoveAt(i);
                i--;
                count--;
                unused.Add(data);
            }
        }

        int unusedCount = unused.Count;

        // With no free entry, used[0] is taken back even if still active. Used appends at its end,
        // so index 0 is the oldest hand-out. Example: 3 clones all in use means the first one
        // given out is restarted.
        if (unusedCount == 0 && autoExtend)
        {
            if (count > 0)
            {
                WupinData data0 = (WupinData)used[0];

                data0.animator.StopPlayback();
                data0.gameObject.active = false;

                used.RemoveAt(0);
                count--;
                unused.Add(data0);
            }
        }

        unusedCount = unused.Count;

        // Returns null when nothing is free, e.g. autoExtend false and every clone still active.
        if (unusedCount > 0)
        {
            int index = 0;
            WupinData data = (WupinData)unused[index];
            unused.RemoveAt(index);
            used.Add(data);

            data.gameObject.active = true;

            // A zero-length CrossFade jumps straight into the Animator state named Start.
            data.animator.CrossFade("Start", 0);
            return data;
        }
        return null;
    }

    /// <summary>
    /// 使用带位置角度的物件实例
    /// </summary>
    public WupinData Play(Vector3 pos, Quaternion rot)
    {
        WupinData data = GetInstance();
        if (data != null)
        {

            data.gameObject.active = true;
            data.gameObject.transform.position = pos;
            data.gameObject.transform.rotation = rot;

            data.animator.CrossFade("Start", 0);

            // Without this stamp, UpdateWupin would time the entry from its previous use.
            data.sec = Time.time;

        }
        return data;
    }

    /// <summary>
    /// 使用带位置角度的物件实例
    /// </summary>
    public WupinData Play(Transform pos)
    {
        WupinData data = GetInstance();
        if (data != null)
        {

            data.gameObject.active = true;
            data.gameObject.transform.position = pos.position;
            data.gameObject.transform.rotation = pos.rotation;

            data.animator.CrossFade("Start", 0);

            data.sec = Time.time;

        }
        return data;
    }

    /// <summary>
    /// 马上回收特效
    /// </summary>
    public void ToUnused(WupinData data)
    {
        if (data != null)
        {
            used.Remove(data);
            unused.Add(data);
            data.animator.StopPlayback();
            data.gameObject.active = false;
        }
    }

    /// <summary>
    /// 马上回收所有特效
    /// </summary>
    public void AllToUnused()
    {
        // ArrayList enumerators throw if the list changes, so used is cleared only after the loop.
        foreach (WupinData data in used)
        {
            unused.Add(data);
            data.animator.StopPlayback();
            data.gameObject.active = false;
        }
        used.Clear();
    }

    /// <summary>
    /// 删除
    /// </summary>
    public void Release()
    {
        // After Release all lists are empty, and the pool needs Init again before GetInstance can
        // return anything.
        unused.Clear();
        used.Clear();

        int count = array.Count;

        for (int i = 0; i < count; i++)
        {
            // Taking the last entry each time means RemoveAt never shifts the remaining items.
            int index = array.Count - 1;

            WupinData data = (WupinData)array[index];
            array.RemoveAt(index);
            data.animator = null;
            MonoBehaviour.Destroy(data.gameObject);
        }
    }

    public void UpdateWupin()
    {
        float time = Time.time;
        foreach (WupinData data in used)
        {
            // Skipping inactive entries stops a finished pickup from raising its reward tip again
            // on later calls.
            if (!data.gameObject.active)
                continue;

            float t = time - data.sec;

            // For the first second the pickup stays where it dropped.
            if (t >= 1)
            {
                float seconds = t - 1;
                // The Lerp factor grows from 0 to 1 over the second second, measured from the
                // current position. Example: t = 1.5 moves it halfway to the target on that call,
                // and t ≥ 2 snaps it onto the target.
                if (seconds > 1)
                {
                    seconds = 1;
                }

                data.gameObject.transform.position = Vector3.Lerp(data.gameObject.transform.position, GameGlobalInfo.character_topos.position, seconds);

                if (seconds == 1)
                {
                    data.gameObject.active = false;
                    GameGlobalInfo.m_UIpanel_Fighting.SetRewardTip(data.droptype, data.count, data.color);
                }

                // A pickup within 0.08 units of the target also counts as collected before the two
                // seconds are up.
                if (Vector3.Distance(data.gameObject.transform.position, GameGlobalInfo.character_topos.position) < 0.08f)
                {
                    data.gameObject.active = false;
                    GameGlobalInfo.m_UIpanel_Fighting.SetRewardTip(data.droptype, data.count, data.color);
                }
            }

        }
    }



}
