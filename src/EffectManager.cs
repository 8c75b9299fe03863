/*
 * Spawns particle effects by ID: prefabs are loaded once from Resources through the EffectProp
 * table and kept in a cache, and each ShowEffect call creates an instance under the given parent,
 * then destroys it after its duration.
 */
using UnityEngine;
using Heluo;
using System.Collections;
using System.Collections.Generic;
using Heluo.Data;

public class EffectManager : SingletonBehaviour<EffectManager>
{
    /// <summary>
    /// Effect prefabs by effect ID, filled by ReLoadEffect and not emptied here.
    /// </summary>
    Dictionary<int,GameObject> m_effecteLib = new Dictionary<int,GameObject>();
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    /// <summary>
    /// Coroutine, so it must run through StartCoroutine; the instance is reset to the parent's
    /// origin and destroyed after the duration of its root ParticleSystem.
    /// </summary>
    public IEnumerator ShowEffect(int effectID,Transform parent)
    {
        GameObject effectGo = null;
        if (m_effecteLib.ContainsKey(effectID))
        {
            effectGo = m_effecteLib[effectID];
        }
        else
        {
            effectGo = ReLoadEffect(effectID);          
        }
        
        //创建对象
        GameObject go = (GameObject)Instantiate(effectGo);
        float duration = go.GetComponent<ParticleSystem>().duration;
        Transform effectTransform = go.transform;
        effectTransform.parent = parent;
        effectTransform.localPosition = Vector3.zero;
        effectTransform.localEulerAngles = Vector3.zero;
        //停止后删除
        yield return new WaitForSeconds(duration);
        Destroy(go);
    }

    /// <summary>
    /// Dictionary.Add throws on an ID already cached, so call this only for IDs not yet loaded.
    /// </summary>
    public GameObject ReLoadEffect(int effectID)
    {
        SheetManager.EffectPropRow row = SheetManager.EffectProp.FindByID(effectID);
        GameObject effectGo = Resources.Load("Prefab/Effect/" + row.EffectPath) as GameObject;
        m_effecteLib.Add(effectID, effectGo);
        return effectGo;
    }
}
