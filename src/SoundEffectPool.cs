/*
 * Keeps a set of cloned AudioSources and hands them out for playback. An Init overload creates
 * every clone inactive and records it in soundList and unusedList. GetInstance first reclaims any
 * used source that has stopped playing, then moves one source to usedList and activates it.
 * Sources return to unusedList through that reclaim pass, ToUnused or AllToUnused, and Release
 * destroys them all. Call one Init before playing, because each further call adds more clones.
 */
using UnityEngine;
using System.Collections;

// 音池(使用游戏对象池)
public class SoundEffectPool
{
    public AudioSource sampleSound;		// 预制声音
    /// <summary>
    /// Position of this pool in SoundEffectPoolMgr's list, set by that manager.
    /// </summary>
    public int nIndex = 0;
    public ArrayList soundList = new ArrayList();             //!< 所有的音源对象       
    public ArrayList unusedList = new ArrayList();            //!< 所有未使用的音源对象
    public ArrayList usedList = new ArrayList();              //!< 所有使用的音源对象
    /// <summary>
    /// When true, GetInstance may stop the oldest playing source instead of returning null.
    /// </summary>
    public bool reuse = true;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Init(AudioSource sound, int num, bool isReuse = true)		// 初始化(只能调用其中一个 init)
    {
        sampleSound = sound;
        // A null template creates no clones, and with an empty pool GetInstance always returns
        // null.
        if (sampleSound)
        {
            AudioSource opsource;
            for (int i = 0; i < num; ++i)
            {
                // 复制出一个对象
                opsource = Object.Instantiate(sampleSound) as AudioSource;
                opsource.Stop();
                opsource.gameObject.SetActive(false);
                soundList.Add(opsource);
                unusedList.Add(opsource);
            }
        }
        reuse = isReuse;
    }
    public void Init(string str, int num, bool isReuse = true)		// 初始化(只能调用其中一个 init)
    {
        // The fixed template is loaded and given the requested clip before cloning, so each clone
        // plays that clip.
        AudioSource sourceSound = Resources.Load("Art/Sound/AudioSample0", typeof(AudioSource)) as AudioSource;
        AudioClip soundClip = Resources.Load(str, typeof(AudioClip)) as AudioClip;
        sourceSound.clip = soundClip;
        Init(sourceSound, num, isReuse);
    }
    public void Init(AudioSource[] soundsPool, int littlePool, int num, bool isReuse = true)		// 初始化(只能调用其中一个 init)
    {
        sampleSound = soundsPool[0];
        if (sampleSound)
        {
            AudioSource opsource;
            int id = 0;
            for (int i = 0; i < num; ++i)
            {
                // 复制出一个对象
                id = i % littlePool;
                opsource = Object.Instantiate(soundsPool[id]) as AudioSource;
                opsource.Stop();
                opsource.gameObject.SetActive(false);
                soundList.Add(opsource);
                unusedList.Add(opsource);
            }
        }
        reuse = isReuse;
    }
    //获得一个音源实例对象
    public AudioSource GetInstance()
    {
        AudioSource temp;
        int usednum = usedList.Count;
        for (int i = 0; i < usednum; ++i)
        {
            temp = usedList[i] as AudioSource;
            // A source that was handed out but never started, for example while effects were
            // muted, also counts as finished here.
            if (!temp.isPlaying)
            {
                // 正在使用但已经播放完的对象, 放回未使用对象池
                temp.Stop();
                temp.gameObject.SetActive(false);
                usedList.RemoveAt(i);
                --usednum;
                // Stepping i and the count back keeps the next element, which shifted into slot i,
                // from being skipped.
                --i;

                unusedList.Add(temp);
            }
        }
        int unusednum = unusedList.Count;
        // 未使用的对象池为空,并且重复使用选项有效, 则使用正在使用的第一个对象
        if (unusednum == 0 && reuse && usednum > 0)
        {
            // usedList is appended in hand-out order, so slot 0 holds the longest-used source.
            temp = usedList[0] as AudioSource;
            temp.Stop();
            temp.gameObject.SetActive(false);	// 将隐藏特效放入对象池中
            usedList.RemoveAt(0);
            --usednum;

            // 放回未使用对象池
            unusedList.Add(temp);
        }
        unusednum = unusedList.Count;
        if (unusednum > 0)
        {
            int unusedindex = 0;

            // 返回一个实例对象
            AudioSource tempsoure = unusedList[unusedindex] as AudioSource;
            // 移除对象
            unusedList.RemoveAt(unusedindex);
            // 加入到正在使用队列
            usedList.Add(tempsoure);
            // 激活对象
            tempsoure.gameObject.SetActive(true);

            return tempsoure;
        }
        // Reached only when nothing is free and either reuse is off or nothing is in use.
        return null;
    }

    //拿一个实例对象在pos的位置上播放
    public AudioSource Play(Vector3 pos)
    {
        AudioSource source = GetInstance();
        if (source)
        {
            source.transform.position = pos;
            // When muted, the source is still moved, activated and returned, but it stays silent.
            if (!AudioManager.effectMute)
            {
                source.Play();
            }
        }
        return source;
    }

    //拿一个实例对象在pSourceParent的位置上播放
    public AudioSource Play(Transform pSourceParent)
    {
        AudioSource source = GetInstance();
        if (source)
        {
            // Only the current position is copied: the source is not parented and will not follow
            // the transform.
            source.transform.position = pSourceParent.position;
            if (!AudioManager.effectMute)
            {
                source.Play();
            }
        }
        return source;
    }
    //回收 ----------------------------------------------------------------------------------------------
    //使用完毕回收到未使用池中
    public void ToUnused(AudioSource obj)
    {
        if (obj != null)
        {
            // Remove does nothing if obj was not in usedList; obj is added to unusedList only
            // when it is not already there.
            usedList.Remove(obj);
            if (!unusedList.Contains(obj))
            {
                unusedList.Add(obj);
            }
            obj.Stop();
            obj.gameObject.SetActive(false);
        }
    }

    //将正在使用的池中对象全部回收
    public void AllToUnused()
    {
        foreach (AudioSource obj in usedList)
        {
            unusedList.Add(obj);
            obj.Stop();
            obj.gameObject.SetActive(false);
        }
        usedList.Clear();
    }

    public void Release()
    {
        // Every object in soundList is destroyed, taken from the end of soundList;
        // sources that are still in use are included in the count.
        int num = soundList.Count;
        unusedList.Clear();
        usedList.Clear();
        for (int i = 0; i < num; ++i)
        {
            int index = soundList.Count - 1;
            AudioSource tempObj = soundList[index] as AudioSource;
            soundList.RemoveAt(index);
            // Destroying the cloned GameObject removes it from the scene along with its AudioSource.
            Object.Destroy(tempObj.gameObject);
        }
    }
}
