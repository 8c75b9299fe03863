/*
 * Shared registry of sound pools, reachable through GetInstance, which creates and initialises it
 * on first use. Each pool is stored twice: in m_pool, where its position is the index that
 * AddAudioSource returns and Play takes, and in m_hashData under its name or resource path. Play
 * returns null when the pool has no source to give.
 */
using UnityEngine;
using System.Collections;
/*	音效池(单例)
 */
public class SoundEffectPoolMgr
{
    private static SoundEffectPoolMgr mInstance = null;
    public ArrayList m_pool = new ArrayList();
    Hashtable  m_hashData = new Hashtable ();

    public SoundEffectPoolMgr ()
	{
		/* Empty */
	}

	static SoundEffectPoolMgr ()
	{
		/* Empty */
	}
	
	public static SoundEffectPoolMgr CreateInstance ()
	{
		if (mInstance == null) {
			mInstance = new SoundEffectPoolMgr ();
			mInstance.Init ();
		}
		
		return mInstance;
	}
	
	public static SoundEffectPoolMgr GetInstance ()
	{
		if (mInstance == null) {
			CreateInstance ();
		}
		
		return mInstance;
	}

	public void Init()
	{
		m_hashData.Clear();
	}
    //添加音效实例 至列表
    public int AddAudioSource(AudioSource soundsPool, int num = 10, bool isReuse = true)
    {
        // A name already registered returns the existing pool's index, and num and isReuse are
        // then ignored. Two different AudioSources with the same name share one pool.
        if (m_hashData.ContainsKey(soundsPool.name))
        {
            return (m_hashData[soundsPool.name] as SoundEffectPool).nIndex;
        }
        else
        {
            SoundEffectPool sounds = new SoundEffectPool();
            sounds.Init(soundsPool, num, isReuse);
            // ArrayList.Add returns the new element's position, which becomes the pool's index.
            int index = m_pool.Add(sounds);
            sounds.nIndex = index;
            m_hashData.Add(soundsPool.name, sounds);
            return index;
        }
    }
    //添加音效实例 至列表
    public int AddAudioSource(string soundsPool, int num = 10, bool isReuse = true)
    {
        // Keyed by the resource path itself, so adding the same path twice gives the same index.
        if (m_hashData.ContainsKey(soundsPool))
        {
            return (m_hashData[soundsPool] as SoundEffectPool).nIndex;
        }
        else
        {
            SoundEffectPool sounds = new SoundEffectPool();
            sounds.Init(soundsPool, num, isReuse);
            int index = m_pool.Add(sounds);
            sounds.nIndex = index;
            m_hashData.Add(soundsPool, sounds);
            return index;
        }
    }
    //根据名称播放指定音效实例
    public AudioSource Play(string soundName, Vector3 pos)
    {
        AudioSource source = null;
        // The Hashtable indexer gives null for an unknown name, so this returns null instead of
        // throwing.
        SoundEffectPool sounds = m_hashData[soundName] as SoundEffectPool;
        if (sounds != null)
        {
            source = sounds.Play(pos);
        }
        return source;
    }

    //根据名称播放指定音效实例
    public AudioSource Play(string soundName, Transform pSourcePar)
    {
        AudioSource source = null;
        SoundEffectPool sounds = m_hashData[soundName] as SoundEffectPool;
        if (sounds != null)
        {
            source = sounds.Play(pSourcePar);
        }
        return source;
    }
    //根据下标播放指定音效实例
    public AudioSource Play(int index, Vector3 pos)
    {
        AudioSource source = null;
        // An index outside m_pool throws ArgumentOutOfRangeException instead of returning null.
        SoundEffectPool sounds = m_pool[index] as SoundEffectPool;
        if (sounds != null)
        {
            source = sounds.Play(pos);
        }
        return source;
    }

    //根据下标播放指定音效实例
    public AudioSource Play(int index, Transform pSourcePar)
    {
        AudioSource source = null;
        SoundEffectPool sounds = m_pool[index] as SoundEffectPool;
        if (sounds != null)
        {
            source = sounds.Play(pSourcePar);
        }
        return source;
    }

    //全部未使用化
    public void AllToUnused()
    {
        int count = m_pool.Count;
        for (int i = 0; i < count; ++i)
        {
            SoundEffectPool sounds = m_pool[i] as SoundEffectPool;
            // Each pool's clones are destroyed, not just parked, and both collections are then
            // emptied, so every earlier index and name stays invalid until it is added again.
            sounds.Release();
        }
        m_pool.Clear();
        m_hashData.Clear();
    }

    public void Release()
    {
        AllToUnused();
    }
};
